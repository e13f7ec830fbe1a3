/*
 * Draws the HUD score and eases it toward a target. SetDisplayedScore sets the target, and Update
 * then moves the shown number from the previous target to the new one in a straight line over the
 * delay. UpdateText changes the text and the scale only when the shown number changes. Burst
 * spawns a pop-up copy of the text and plays a sound sized by the largest pending increment. Reset
 * jumps straight to GameState's score.
 */
using UnityEngine;

public class UIScoreText : MonoBehaviour
{
    private int lastDisplayedScore = -1;

    int displayedScore;

    // Ease-out!
    int prevScore;
    /// <summary>
    /// Each UIScoreText has its own target and timer, so a burst's copy resetting itself leaves the
    /// original's easing alone.
    /// </summary>
    int nextScore;
    /// <summary>
    /// nextScoreDelay is the easing length in seconds, and nextScoreDelayElapsed is the time spent
    /// so far. nextScoreIncrement is the largest step since the last Burst.
    /// </summary>
    float nextScoreDelay;
    float nextScoreDelayElapsed;
    int nextScoreIncrement;

	public void OnEnable()
	{
		Reset();
	}

    void UpdateText()
    {
	    TextMesh text = GetComponent<TextMesh>();
	    if (displayedScore != lastDisplayedScore)
	    {
	        lastDisplayedScore = displayedScore;
		    text.text = Localize.Instance.FormatText("HUDScore", displayedScore);
		
		    // Longer numbers are shrunk: above 999,999 to 0.81 scale, and above 99,999,999 to 0.7
		    // scale.
		    if (displayedScore > 99999999)
			    transform.localScale = new Vector3(.7f, .7f, 1);
		    else if (displayedScore > 999999)
			    transform.localScale = new Vector3(.81f, .81f, 1);
		    else
			    transform.localScale = Vector3.one;
	    }
    }

    public void Reset()
    {
        displayedScore = GameState.Instance.Score;
	    prevScore = nextScore = displayedScore;
	    nextScoreDelay = nextScoreDelayElapsed = 0;
	    UpdateText();
    }

	public void Update()
	{
        nextScoreDelayElapsed += Time.deltaTime;
	    int newScore;
	
	    // A delay of 0 takes this branch at once, so the division below never divides by zero.
	    if (nextScoreDelayElapsed >= nextScoreDelay)
		    newScore = nextScore;
	    else
	    {
		    // Example: prev 100, next 200, delay 0.5 and elapsed 0.25 give t = 0.5, so 150 is
		    // shown.
		    float t = nextScoreDelayElapsed / nextScoreDelay;
		    newScore = Mathf.RoundToInt(t * nextScore + (1 - t) * prevScore);
	    }
	
	    // The shown value is clamped so it never drops below 0.
	    newScore = Mathf.Max(0, newScore);
	
	    if (newScore != displayedScore)
	    {
		    displayedScore = newScore;
		    UpdateText();
	    }
	}

    public void SetDisplayedScore(int score, float delay = 0.5f)
	{
		// Keeps the largest jump. Targets of +300 and then +1200 leave 1200, which gives the high
		// sound.
		nextScoreIncrement = Mathf.Max(score - nextScore, nextScoreIncrement);
	    // The ease restarts from the old target, not from the number on screen, so a call made
	    // mid-ease makes the display jump.
	    prevScore = nextScore;
	    nextScore = score;
	    nextScoreDelay = delay;
	    nextScoreDelayElapsed = 0;
	}

    public void Burst()
	{
	    GameObject burstObj = GetComponent<UITextBurstEffect>().Burst();
	    // The copy carries its own UIScoreText. Disabling it stops the copy from easing its text
	    // along with this one.
	    burstObj.GetComponent<UIScoreText>().enabled = false;
		
		if (nextScoreIncrement >= 1000)
			GameAudio.PlaySoundFX(AudioMgr.ID.TT_POINTS_AWARDED_HIGH, 1);
		else if (nextScoreIncrement >= 200)
			GameAudio.PlaySoundFX(AudioMgr.ID.TT_POINTS_AWARDED_MEDIUM, 1);
		else
			GameAudio.PlaySoundFX(AudioMgr.ID.TT_POINTS_AWARDED_LOW, 1);

		// Cleared so that the next Burst measures only the increments made since this one.
		nextScoreIncrement = 0;
	}
}
