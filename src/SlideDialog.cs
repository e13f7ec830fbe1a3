using UnityEngine;

/// <summary>
/// A dialog that slides in from the side when it starts, and out again when it is closed: then it
/// is destroyed, and the dialog it was handed, if any, opens.
/// </summary>
public class SlideDialog : MonoBehaviour
{
	public Vector3 slideOffset = new Vector3(10f, 0f, 0f);
	public float slideTime = 0.3f;

	bool closing;

	void Start()
	{
		Vector3 position = transform.position;
		Tween.Position(gameObject, position + slideOffset, position, slideTime, Tween.Interpolation.EaseOutQuadratic);
		GameAudio.PlaySoundFX(AudioMgr.ID.TT_UI_DIALOG_APPEARS);
	}

	/// <summary>Closes the dialog, sliding out if it slides, else at once; then next, if any, opens.</summary>
	public static void Close(GameObject dialog, GameObject next)
	{
		SlideDialog slide = dialog.GetComponent<SlideDialog>();
		if (slide != null)
			slide.CloseDialog(next);
		else {
			Destroy(dialog);
			if (next != null)
				Instantiate(next);
		}
	}

	public void CloseDialog()
	{
		CloseDialog(null);
	}

	public void CloseDialog(GameObject next)
	{
		if (closing)
			return;
		closing = true;
		Vector3 position = transform.position;
		Tween.CancelAll(gameObject);
		Tween.Position(gameObject, position, position - slideOffset, slideTime, Tween.Interpolation.EaseInQuadratic).onComplete = () => {
			Destroy(gameObject);
			if (next != null)
				Instantiate(next);
		};
		GameAudio.PlaySoundFX(AudioMgr.ID.TT_UI_DIALOG_DISSAPPEARS);
	}
}
