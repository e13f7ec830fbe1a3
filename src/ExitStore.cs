using UnityEngine;

/// <summary>
/// The button that leaves a dialog: the dialog it sits in closes (sliding out, if it slides) and
/// openDialog, if set, opens after it.
/// </summary>
public class ExitStore : PushButton
{
	public GameObject openDialog;

	public override void DoButtonAction()
	{
		GameAudio.PlaySoundFX(AudioMgr.ID.TT_UI_BASIC_CLICK_01);
		SlideDialog slide = GetComponentInParent<SlideDialog>();
		SlideDialog.Close(slide != null ? slide.gameObject : transform.root.gameObject, openDialog);
		base.DoButtonAction();
	}
}
