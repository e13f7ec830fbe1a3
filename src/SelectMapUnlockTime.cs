/*
 * Shows the trial text once the BoomTown trial unlock time has passed, otherwise the time left.
 * TimeSpan.Hours leaves out whole days.
 */
using UnityEngine;

public class SelectMapUnlockTime : MonoBehaviour 
{
	void Update()
    {
        if (GameState.Instance.boomTownTrialUnlockTime <= System.DateTime.Now)
	    {			
		    GetComponent<LocalizeText>().TextID = "MapSelectTrial";
		    return;
	    }
	    else
	    {
		    System.TimeSpan timeLeft = GameState.Instance.boomTownTrialUnlockTime - System.DateTime.Now;
		    GetComponent<WrapText>().text = 
			    Localize.Instance.FormatText("MapSelectTrialExpiry", 
				    timeLeft.Hours, 
				    timeLeft.Minutes,
				    timeLeft.Seconds);
	    }
	}
}
