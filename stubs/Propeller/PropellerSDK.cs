// Stand-in for the Propeller tournament SDK; its server is not rebuilt. Launching it returns to the
// listener at once: with the match it holds, else as the player leaving it. A submitted match
// result is kept and printed. Syncing answers with the tournament and the challenge count it holds,
// sent by name to the game's objects as the device's SDK sends them. What it holds comes from
// Tournament.json in the data folder, in the service's form (see the README), else from a test;
// with neither it holds nothing.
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
	static string loadedFrom;

	internal static void Reset()
	{
		loadedFrom = null;
		nextMatch = tournamentInfo = null;
		challengeCount = 0;
		submittedResults.Clear();
	}

	// Reads the data folder's file once: {"tournament": {"name", "endDate"}, "challengeCount",
	// "match": {"tournamentID", "matchID", "paramsJSON"}}, each value handed on as a string.
	static void Load()
	{
		Dictionary<string, object> file = (Dictionary<string, object>)Json.ReadDataFile("Tournament.json", ref loadedFrom);
		if (file == null)
			return;
		object value;
		if (file.TryGetValue("tournament", out value))
			tournamentInfo = Strings(value);
		if (file.TryGetValue("challengeCount", out value))
			challengeCount = System.Convert.ToInt32(value);
		if (file.TryGetValue("match", out value))
			nextMatch = Strings(value);
	}

	static Dictionary<string, string> Strings(object values)
	{
		Dictionary<string, string> strings = new Dictionary<string, string>();
		foreach (KeyValuePair<string, object> pair in (Dictionary<string, object>)values)
			strings[pair.Key] = pair.Value as string ?? Json.Serialize(pair.Value);
		return strings;
	}

	public static void Launch(PropellerSDKListener listener)
	{
		Load();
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
		Debug.Log("Propeller match result: " + Json.Serialize(matchResult));
		Launch(listener);
	}

	public static void SyncTournamentInfo()
	{
		Load();
		Send("OnPropellerSDKTournamentInfo", tournamentInfo);
	}

	public static void SyncChallengeCounts()
	{
		Load();
		Send("OnPropellerSDKChallengeCountUpdated", challengeCount.ToString());
	}

	static void Send(string message, object value)
	{
		foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
			go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}
}
