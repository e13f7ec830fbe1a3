/*
 * Shows or hides this renderer, and turns any PushButton on or off to match, according to whether
 * unlimited moves are unlocked. visibleWhenUnlimitedUnlocked flips the rule. Update refreshes only
 * when the unlock flag changes.
 */
using UnityEngine;

public class UIUnlimitedTurns : MonoBehaviour
{
    bool unlockState = false;
    public bool visibleWhenUnlimitedUnlocked = false;
    void Awake()
    {
	    Refresh();
    }
    void Update()
    {
	    if (unlockState != GameState.Instance.HasUnlimitedMoves)
		    Refresh();
    }
    void Refresh()
    {
	    unlockState = GameState.Instance.HasUnlimitedMoves;
	
	    if (visibleWhenUnlimitedUnlocked)
	    {
		    GetComponent<Renderer>().enabled = GameState.Instance.HasUnlimitedMoves;
	    }
	    else
	    {
		    GetComponent<Renderer>().enabled = !GameState.Instance.HasUnlimitedMoves;
	    }
	    PushButton pb = GetComponent<PushButton>();
	    if (pb != null)
		{
		    pb.IsActive = GetComponent<Renderer>().enabled;
		}
    }
}
