using System;
using UnityEngine;

/// <summary>
/// The platform's leaderboards and achievements, and signing in to them: Game Center on an iPhone
/// build, Google's game services otherwise. A failed sign-in shows its notice until the player
/// has closed it once.
/// </summary>
public class Leaderboards
{
	static Leaderboards s_instance;
	public static Leaderboards Instance {
		get {
			if (s_instance == null)
				s_instance = new Leaderboards();
			return s_instance;
		}
	}

	public event Action OnlineStatusChanged;
	public bool EnableOnline { get; private set; }
	public bool IsGameCenterInitialized { get; set; }
	// A sign-in the player asked for tells of its failure.
	bool noticeOnFailure = true;

	Leaderboards()
	{
		GameCenterBinding.playerAuthenticated += SignedIn;
		AndroidGoogleGameServices.signInFinished += SignedIn;
	}

	public void SignInGameCenter(bool showUI)
	{
		noticeOnFailure = showUI;
		GameCenterBinding.authenticateLocalPlayer();
		noticeOnFailure = true;
	}

	void SignedIn(bool success)
	{
		EnableOnline = success;
		if (!success && noticeOnFailure && !IsGameCenterInitialized && UICreator.Instance && UICreator.Instance.signInFailure)
			UnityEngine.Object.Instantiate(UICreator.Instance.signInFailure);
		if (OnlineStatusChanged != null)
			OnlineStatusChanged();
	}

	/// <summary>Reports a rank as an achievement, percent of the way to it.</summary>
	public void ReportAchievement(Ranking.ID rank, int percent)
	{
		if (BuildConfiguration.Instance.platform == BuildConfiguration.Platform.iPhone)
			GameCenterBinding.reportAchievement(rank.ToString(), percent);
		else
			AndroidGoogleGameServices.ReportAchievement(rank.ToString(), percent);
	}
}
