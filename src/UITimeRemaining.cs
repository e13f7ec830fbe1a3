/*
 * Shows BoomTown's time left as minutes and seconds, rounding up and clamping at 0. For example,
 * 75.2 seconds becomes 76, shown as 1 and 16. In the last ten seconds the text turns orange and
 * bursts with a click sound once for each new second.
 */
using UnityEngine;

class UITimeRemaining : MonoBehaviour
{
    GameObject pulse;
    int lastSeconds;
    void Update()
    {
	    TextMesh text = GetComponent<TextMesh>();
		
	    int seconds = Mathf.Max(0, Mathf.CeilToInt(GameState.Instance.boomTownTimeRemaining));
		
	    int minutes = seconds / 60;
	    seconds = seconds % 60;
	
	    text.text = Localize.Instance.FormatText("BoomTownTimeRemaining", minutes, seconds);
	    if (minutes == 0 && seconds <= 10)
	    {
		    text.GetComponent<Renderer>().material.color = new Color(1, 0.39f, 0.0f);
		    if (lastSeconds != seconds)
		    {
			    GameObject burstObj = GetComponent<UITextBurstEffect>().Burst();
			    // The copy also carries this component. Disabling it stops the copy from rewriting
			    // its own text and spawning bursts.
			    burstObj.GetComponent<UITimeRemaining>().enabled = false;
			    GameAudio.PlaySoundFX(AudioMgr.ID.TT_UI_CLICK_ILLEGAL, .5f);
		    }
	    }
	    lastSeconds = seconds;
	}
}
