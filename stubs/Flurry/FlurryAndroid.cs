// Stand-in for the Flurry analytics plugin for Android: no network; it keeps and prints the
// sessions started.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAndroid
{
	public static readonly List<string> sessions = new List<string>();

	public static void onStartSession(string apiKey)
	{
		sessions.Add(apiKey);
		Debug.Log("Flurry session started");
	}
}
