// Stand-in for the iPhone's Game Center plugin: there on an iPhone; signing in succeeds or fails as
// signInSucceeds says, and the result comes back at once; reported achievements are printed.
using System;
using UnityEngine;

public static class GameCenterBinding
{
	public static bool signInSucceeds = true;
	public static event Action<bool> playerAuthenticated;

	public static bool isGameCenterAvailable()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}

	public static void authenticateLocalPlayer()
	{
		if (playerAuthenticated != null)
			playerAuthenticated(signInSucceeds);
	}

	public static void reportAchievement(string achievementId, float percent)
	{
		Debug.Log("Game Center: achievement " + achievementId + " " + percent + "%");
	}
}
