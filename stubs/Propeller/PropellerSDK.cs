// Stand-in for the Propeller tournament SDK; its server is not rebuilt. Launching it returns to the
// listener at once: with the match a test has set up, else as the player leaving it. A submitted
// match result is kept. Syncing answers with the tournament and the challenge count it holds (none
// unless a test sets them), sent by name to the game's objects as the device's SDK sends them.
using System.Collections.Generic;
using UnityEngine;

public abstract class PropellerSDKListener
{
	public virtual void SdkCompletedWithExit() { }
	public virtual void SdkCompletedWithMatch(Dictionary<string, string> matchInfo) { }
	public virtual void SdkFailed(string reason) { }
}

public class PropellerSDK : MonoBehaviour
{
	public static Dictionary<string, string> nextMatch;
	public static Dictionary<string, string> tournamentInfo;
	public static int challengeCount;
	public static readonly List<Dictionary<string, object>> submittedResults = new List<Dictionary<string, object>>();

	public static void Launch(PropellerSDKListener listener)
	{
		Debug.Log("Propeller SDK opened");
		if (nextMatch != null) {
			Dictionary<string, string> match = nextMatch;
			nextMatch = null;
			listener.SdkCompletedWithMatch(match);
		}
		else
			listener.SdkCompletedWithExit();
	}

	public static void LaunchWithMatchResult(Dictionary<string, object> matchResult, PropellerSDKListener listener)
	{
		submittedResults.Add(matchResult);
		Launch(listener);
	}

	public static void SyncTournamentInfo()
	{
		Send("OnPropellerSDKTournamentInfo", tournamentInfo);
	}

	public static void SyncChallengeCounts()
	{
		Send("OnPropellerSDKChallengeCountUpdated", challengeCount.ToString());
	}

	static void Send(string message, object value)
	{
		foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
			go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}
}
