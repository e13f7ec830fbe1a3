using UnityEngine;

/// <summary>
/// A class for the boomtown combo value, with pop-up numbers for fun
/// </summary>

public class UICombo : MonoBehaviour
{
	/// <summary>
	/// Static, so every UICombo, including burst copies, shares one displayed value.
	/// </summary>
	static float displayedCombo;

	void UpdateText()
	{
		GetComponent<TextMesh>().text = Localize.Instance.FormatText("BoomTownCombo", displayedCombo);
	}

	public void OnEnable()
	{
		UpdateText();
	}

	public void Reset()
	{
		displayedCombo = GameState.Instance.boomTownCombo;
		UpdateText();
	}

	public void AddCombo (float amount)
	{
		displayedCombo += amount;
		UpdateText();
		
		GameObject burstObj = GetComponent<UITextBurstEffect>().Burst();
		// The burst copy carries its own UICombo, and it is disabled before it can react.
		burstObj.GetComponent<UICombo>().enabled = false; // Just for fun, when enabled this goes ballistic
		
		// Amounts of 0.2 and above play the high sound, and smaller ones play the medium sound.
		if (amount >= .2f) GameAudio.PlaySoundFX(AudioMgr.ID.TT_POINTS_AWARDED_HIGH, 1f);
		else GameAudio.PlaySoundFX(AudioMgr.ID.TT_POINTS_AWARDED_MEDIUM, 1f);
	}
}
