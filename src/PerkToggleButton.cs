using UnityEngine;

/// <summary>One Boom Town perk: pressing it picks it or puts it back, as its controller allows.</summary>
public class PerkToggleButton : PushButton
{
	public int cost;
	public bool selected;
	public PerkToggleController controller;

	public override void DoButtonAction()
	{
		if (controller.CanToggle(this))
			selected = !selected;
		base.DoButtonAction();
	}
}
