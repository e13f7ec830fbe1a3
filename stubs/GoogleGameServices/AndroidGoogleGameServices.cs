// Stand-in for the Android plugin of Google's game services (sign-in, achievements): no service is
// reached; the achievements reported are kept and logged.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidGoogleGameServices
{
	/// <summary>Every achievement reported, as "id percent".</summary>
	public static readonly List<string> reported = new List<string>();

	public static void ReportAchievement(string achievementId, int percent)
	{
		reported.Add(achievementId + " " + percent);
		Debug.Log("Google game services: achievement " + achievementId + " " + percent + "%");
	}
}
