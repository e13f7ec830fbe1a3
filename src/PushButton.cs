using System;
using UnityEngine;

/// <summary>
/// A button on a collider. A touch that goes down on it and is released over it presses it:
/// DoButtonAction runs, and its base raises OnButtonPress. An inactive button ignores touches.
/// While the finger is down the button shows pressedMaterial, if it has one, then its
/// NormalMaterial again.
/// </summary>
public class PushButton : GuiObject
{
	public Material pressedMaterial;

	bool isActive = true;

	public event Action OnButtonPress;

	public bool IsActive {
		get { return isActive; }
		set { isActive = value; }
	}

	public Material NormalMaterial { get; set; }

	public virtual void Start()
	{
		Renderer shown = GetComponent<Renderer>();
		if (shown)
			NormalMaterial = shown.sharedMaterial;
		InitializeButtonState();
	}

	public virtual void InitializeButtonState()
	{
	}

	public virtual void DoButtonAction()
	{
		if (OnButtonPress != null)
			OnButtonPress();
	}

	public override void OnInputPress()
	{
		if (isActive && pressedMaterial)
			ShowMaterial(pressedMaterial);
	}

	public override void OnInputLeave()
	{
		ShowMaterial(NormalMaterial);
	}

	public override void OnInputRelease(bool releasedOverObject)
	{
		ShowMaterial(NormalMaterial);
		if (isActive && releasedOverObject)
			DoButtonAction();
	}

	void ShowMaterial(Material material)
	{
		Renderer shown = GetComponent<Renderer>();
		if (shown && material && pressedMaterial)
			shown.sharedMaterial = material;
	}
}
