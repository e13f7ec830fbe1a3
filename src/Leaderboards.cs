using UnityEngine;

/// <summary>The platform's leaderboards and achievements.</summary>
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

	/// <summary>Reports a rank as an achievement, percent of the way to it.</summary>
	public void ReportAchievement(Ranking.ID rank, int percent)
	{
		AndroidGoogleGameServices.ReportAchievement(rank.ToString(), percent);
	}
}
