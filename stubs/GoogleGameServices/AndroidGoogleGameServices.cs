// Stand-in for the Android plugin of Google's game services (sign-in, achievements): no service is
// reached; signing in succeeds or fails as signInSucceeds says, and the result comes back at once;
// the achievements reported are kept and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidGoogleGameServices
{
	public static bool signInSucceeds = true;
	public static event Action<bool> signInFinished;
	static bool s_signedIn;

	public static void StartConnection()
	{
		s_signedIn = signInSucceeds;
		Debug.Log("Google game services: sign-in " + (s_signedIn ? "succeeded" : "failed"));
		if (signInFinished != null)
			signInFinished(s_signedIn);
	}

	public static bool IsSignedIn()
	{
		return s_signedIn;
	}

	/// <summary>Every achievement reported, as "id percent".</summary>
	public static readonly List<string> reported = new List<string>();

	public static void ReportAchievement(string achievementId, int percent)
	{
		reported.Add(achievementId + " " + percent);
		Debug.Log("Google game services: achievement " + achievementId + " " + percent + "%");
	}
}
