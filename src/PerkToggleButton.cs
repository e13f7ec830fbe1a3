using UnityEngine;

/// <summary>
/// One Boom Town perk: pressing it picks it, when the coins cover it and the perks already picked,
/// or puts it back; the dialog's cost and coin texts are then refreshed.
/// </summary>
public class PerkToggleButton : PushButton
{
	public int cost;
	public bool selected;
	public PerkToggleController controller;

	public override void DoButtonAction()
	{
		if (controller.CanToggle(this) && (selected || controller.SelectedPerkCost + cost <= GameState.Instance.Gold)) {
			selected = !selected;
			controller.BroadcastMessage("Refresh", SendMessageOptions.DontRequireReceiver);
		}
		base.DoButtonAction();
	}
}
