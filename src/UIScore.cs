/*
 * Shows the player's progress toward the next rank: the rank icon, a percentage, a progress bar
 * and a "next goal" label. It also reports rank achievements once the score reaches the stored
 * goal. Update reads GameState's score every frame and skips all work when the score is unchanged
 * or the play style is BoomTown. Rank thresholds come from GameDatabase. nextNeededScore holds the
 * goal that triggers the next round of achievement reporting.
 */
using UnityEngine;

class UIScore : MonoBehaviour
{
    /// <summary>
    /// -1000 does not match any starting score, so the first Update always runs.
    /// </summary>
    int lastScore = -1000;

    public TextMesh percentage;

    public WrapText rankName;
    
    public GameObject image;

    public ProgressBarNineGridBox progressBar;

    public Ranking.ID lastRank = Ranking.ID.None;

    int nextNeededScore = 0;
    bool initScore = true;

    public void PostGameLoad()
    {
        // This gives the same result as the calculation in Start, and can be rerun after a saved
        // game is loaded.
        lastRank = GameDatabase.Instance.GetRankFromScore(GameDatabase.Instance.GetNextRankGoal(GameState.Instance.Score));
    }

	// Use this for initialization
	void Start()
	{
        int eligibleScore = GameDatabase.Instance.GetNextRankGoal(GameState.Instance.Score);
        lastRank = GameDatabase.Instance.GetRankFromScore(eligibleScore);

		Localize.Instance.languageChanged += LanguageChanged;
	}
	
	void OnDestroy()
	{
		Localize.Instance.languageChanged -= LanguageChanged;
	}
	
	void LanguageChanged(string language)
	{
		lastScore = -1; // force a refresh
	}

	// Update is called once per frame
	void Update()
	{
        int curScore = GameState.Instance.Score;

        if (curScore == lastScore)
            return;

        // Boomtown uses this UI widget, but boomtown doesn't have a rank-up or score-update concept.
        if (GameGrid.Instance.GamePlayStyle == GameGrid.PlayStyle.BoomTown)
            return;

        Ranking.ID currentRankWeVeEarned = GameDatabase.Instance.GetRankFromScore(GameState.Instance.Score);
		if (currentRankWeVeEarned != Ranking.ID.None)
		{
			image.GetComponent<Renderer>().sharedMaterial = GameState.Instance.ResolveRankMaterial(currentRankWeVeEarned);
		}
		
        // currentRank is null when the rank has no sub-database, and then the goal label is left
        // alone.
        Database currentRank = GameDatabase.Instance.RankDB.GetSubDB(currentRankWeVeEarned.ToString());

        //compute fill percentage
        int totalRankScore = GameDatabase.Instance.GetNextRankGoal(curScore) - GameDatabase.Instance.GetCurrentRankScore(curScore);
        float fillPercentage = 0;
        int scoreCorrectedForRank = curScore - GameDatabase.Instance.GetCurrentRankScore(curScore);
        if (totalRankScore > 0)
            fillPercentage = scoreCorrectedForRank / (float)totalRankScore;

        // The first run goes to the else branch, which only seeds nextNeededScore. Achievements
        // already held at load time are therefore not reported again on the first frame.
        if (curScore >= nextNeededScore && !initScore)
        {
            //if we need a new score, check for rank ups
            for (int i = 0; i < Ranking.Length; i++)
            {
                Ranking.ID rank = (Ranking.ID)i;
                int rankScore = GameDatabase.Instance.GetScoreForRank(rank);
                // Every rank with a positive threshold at or below the score is reported again
                // each time the goal is reached, not only the rank just crossed.
                if (rankScore > curScore || rankScore <= 0)
                    continue;

                string rankLocalized = Localize.Instance.FormatText("AchievementRank", GameDatabase.Instance.GetRankName(rankScore));
                ScoreList.Instance.AddRankAchievement(rank, rankLocalized);
                Leaderboards.Instance.ReportAchievement(rank, 100);
            }

            //update the next neeeded score
            nextNeededScore = GameDatabase.Instance.GetNextRankGoal(curScore);
        }
        else
        {
            nextNeededScore = GameDatabase.Instance.GetNextRankGoal(curScore);
            initScore = false;
        }
        
        if(currentRank != null)
        {
            if (rankName)
            {
                //we are apparently at or near the highest rank
                if (nextNeededScore == int.MaxValue)
                {
                    rankName.text = Localize.Instance.GetText("RankGoalNone");
                    Utils.SetObjectVisible(percentage.gameObject, false);
                    Utils.SetObjectVisible(progressBar.gameObject, false);
                }
                else
                {
                    rankName.text = Localize.Instance.FormatText("RankGoal", nextNeededScore);
                    Utils.SetObjectVisible(percentage.gameObject, true);
                    Utils.SetObjectVisible(progressBar.gameObject, true);
                }
            }
        }

        // The cast truncates, so a fill of 0.999 shows "99%".
        int percent = (int)(fillPercentage * 100.0f);
        percentage.text = percent.ToString() + "%";

        if (progressBar)
        {
            progressBar.SetProgress(fillPercentage);
        }
	}
}
