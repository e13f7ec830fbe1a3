using System;
using UnityEngine;

/// <summary>A button that tells whoever listens that it was pressed; it can be hidden with its art.</summary>
public class DelegateButton : PushButton
{
	public event Action<DelegateButton> buttonPressed;

	public override void DoButtonAction()
	{
		if (buttonPressed != null)
			buttonPressed(this);
		base.DoButtonAction();
	}

	/// <summary>Shown and pressable, or hidden and not.</summary>
	public void SetVisibility(bool visible)
	{
		Utils.SetObjectVisible(gameObject, visible);
		IsActive = visible;
	}
}
