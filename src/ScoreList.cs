using UnityEngine;
using VeldeNia;
using VeldeNia.Tiles;
using Point = VeldeNia.Tiles.Point;

class ScoreList : MonoBehaviour
{
    public GameObject scoreChing;
    /// <summary>
    /// Pending pop-up entry, queued so pop-ups appear one per timer interval instead of all at
    /// once.
    /// </summary>
    private struct ScoreEntry
    {
        public GamePieces.ID itemID;
        public int score;
        public Vector2 pos;
        public bool isScore;
		public int displayedScore;
    }

	public float scoreDisplayInterval = 1.0f;
	private ScoreEntry[] scoreList = new ScoreEntry[10];
    private int scoreListCount = 0;
    private int scoreListCurrent = 0;

    private Timers.Event scoreEventTimer = new Timers.Event();  //!< Scoreboard timer for read-off text
	
	private Ranking.ID showRank = Ranking.ID.None;
	private string rankName = string.Empty;

    private static ScoreList s_ScoreList;

    public GameObject[] freeList;

    public static ScoreList Instance
    {
        get { return s_ScoreList; }
    }

    /// <summary>
    /// Pooled objects are parked far off screen; when all slots are taken the extra object is
    /// destroyed.
    /// </summary>
    public void ReleaseScoreChing(GameObject obj)
    {
        int j = 0;
        while(j < freeList.Length && freeList[j] != null)
            j++;

        if(j >= freeList.Length)
        {
            DestroyObject(obj);
            return;
        }

        obj.transform.position = Vector3.right * 1000f;
        freeList[j] = obj;
    }

    /// <summary>
    /// Reuses a parked object if one exists, otherwise instantiates a new one.
    /// </summary>
    public ScoreChing AllocScoreChing(Vector3 pos)
    {
        GameObject retVal = null;
        for (int i = 0; i < freeList.Length; i++)
        {
            if(freeList[i] != null)
            {
                retVal = freeList[i];
                freeList[i] = null;
                retVal.transform.position = pos;
                break;
            }
        }
        
        if(retVal == null)
        {
            retVal = Instantiate(scoreChing, pos, Quaternion.identity);
        }
        return retVal.GetComponent(typeof(ScoreChing)) as ScoreChing;
    }

    // tracking display of number of items grabbed 
    // default values for this call- isScore= false, displayed score =-1
	public void AddToScoreList(GamePieces.ID image, int val, int x, int y, bool isScore, int displayedScore)
	{
        // Bear scores never get a pop-up.
        if (image == GamePieces.ID.ITEM_BEAR)
            return;
		
		// When full, the oldest entry is dropped, but its displayed score is still pushed to the
		// HUD so the total stays right.
		if(scoreListCount >= scoreList.Length)
		{
			// if we're full, remove the first item and shift everything down cuz we're dropping items
			// due to overflow
			
			// then update the grid tracking (coin count for example)
			if(scoreListCurrent == 0 && scoreList[0].isScore)
				GameGrid.Instance.hudController.score.SetDisplayedScore(scoreList[0].displayedScore);
			
			// then update the scoring list
			for(int i=0; i<scoreList.Length-1; i++)
				scoreList[i] = scoreList[i+1];
			
			scoreListCount--;
			// the next entry to show moved down with the rest
			if(scoreListCurrent > 0)
				scoreListCurrent--;
			
			// then we're safe to add
		}
		
        scoreList[scoreListCount].score = val;
		scoreList[scoreListCount].displayedScore = displayedScore;
        scoreList[scoreListCount].itemID = image;
        scoreList[scoreListCount].isScore = isScore;
        scoreList[scoreListCount].pos = GameGrid.Instance.GetGridPosWorld(x, y);
        scoreListCount++;

        // Forcing events shows the first pop-up at once instead of after one interval.
        if (!scoreEventTimer.IsTimerRunning)
        {
            scoreEventTimer.StartTimer(scoreDisplayInterval);
            scoreEventTimer.ForceProcessEvents();
        }
    }
	
	// add rank to the ScoreChing system to visual increases in ranks
	public void AddRankAchievement(Ranking.ID id, string title)
	{
		showRank = id;
		rankName = title;
		if (!scoreEventTimer.IsTimerRunning)// we can get these slightly out of sync, so start the timer if we have to.
		{
			scoreEventTimer.StartTimer(scoreDisplayInterval);
		}
    }

    private void ProcessScores()
    {        
        if (scoreChing == null)
            return;
       
        if (scoreListCount > 0)
        {
			// The HUD score advances as each pop-up appears, keeping the displayed total in step
			// with the pop-ups.
			if(scoreList[scoreListCurrent].isScore)
				GameGrid.Instance.hudController.score.SetDisplayedScore(scoreList[scoreListCurrent].displayedScore);
			
            Vector3 scorePos = scoreList[scoreListCurrent].pos;
            scorePos.z = -2;
            ScoreChing scoreObj = AllocScoreChing(scorePos);

            if (scoreObj != null)
            {
                scoreObj.name = "ScoreChing " + scoreList[scoreListCurrent].itemID.ToString();
				

                scoreObj.CreateScoreChing(scoreList[scoreListCurrent].itemID,
                                             scoreList[scoreListCurrent].score,
                                             scoreList[scoreListCurrent].isScore);

             }
            scoreListCurrent++;
            // The queue is drained by index and only reset once every entry has been shown.
            if (scoreListCurrent >= scoreListCount)
            {
                scoreListCurrent = 0;
                scoreListCount = 0;
            }
        }
		
		else
		{
			// handle the rank achievement message
			// but only if we're done with our score ringing from the immediately preceding move, if any
			if(scoreListCount==0 && showRank != Ranking.ID.None)
			{
				// With the queue empty, scoreListCurrent is 0, so the rank pop-up appears at the
				// first entry's last position.
				Vector3 scorePos = scoreList[scoreListCurrent].pos;
	            scorePos.z = -2;
	            ScoreChing scoreObj = AllocScoreChing(scorePos);
	
	            if (scoreObj != null)
	            {
	                scoreObj.name = "ScoreChing " + rankName;
	                scoreObj.CreateRankChing(showRank, rankName);
	            }
			}
			
			// A pending rank is cleared even when no pop-up could be shown.
			showRank = Ranking.ID.None;
		}
		
        if(scoreListCount <= 0 && showRank == Ranking.ID.None)
            scoreEventTimer.StopTimer();
    }

    void Awake()
    {
        s_ScoreList = this;
    }

	// Use this for initialization
	void Start ()
    {
        // Five pooled slots, all empty at start; objects enter the pool only when released.
        freeList = new GameObject[5];

        if (freeList[0] != null)
            Debug.LogError("FreeList didn't initialize as null");
        
        scoreEventTimer.events += ProcessScores;
        scoreEventTimer.SetTimerDirection(Timers.TimeDirection.LoopForward);
	}

    void Update()
    {
        scoreEventTimer.ProcessEvents();
    }
	
}
