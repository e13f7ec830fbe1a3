using UnityEngine;
using VeldeNia;
using VeldeNia.Tiles;
using Point = VeldeNia.Tiles.Point;

//! Score that raises and fades in a piece
class ScoreChing : MonoBehaviour {
    public AnimationCurve scoreAlphaOverT;
    public AnimationCurve imageAlphaOverT;
	
	private float actualRaiseRate;
	// positive raising rate 
	public float raiseRate = 1.0f;
	// negative raising rate 
	public float negativeRaiseRate = 1.75f;
	private float actualFadeRate;
	// positive fade rate
	public float fadeRate = 0.5f;
	// negative fade rate
	public float negativeFadeRate = 1.0f;
	
	public TextMesh scoreText;		//!< Mesh for the score number
	private Color scoreColor;

    private Timers.LerpVector raisePos;		//!< Position lerper
    public bool isActive;       //!< Active or return to last known position
    private Vector2[] originalUVArray;
	private float originalHeight = -1;
	private float startTime;

	public GameObject doublerObject;	// the '2X' texture
	/// <summary>
	/// Order matters: the rates are set before Start, which reads actualRaiseRate to build the
	/// raise lerp.
	/// </summary>
	public void CreateScoreChing(GamePieces.ID image, int score, bool isScore)
	{
		// Since we always raise and fade the score by way of these score chings,
		// we can use different raise and fade rates for the positive and negative scores. 
		actualRaiseRate = (score >= 0) ? raiseRate : negativeRaiseRate;
		actualFadeRate = (score >= 0) ? fadeRate : negativeFadeRate;
		
		EnsureSavedPreUseState();
        ResetToPreUseState();

		// Mad-Libs, RobinBear, etc. use the coins gained values, but aren't treasures, so we
		// we can't just rely on the IsTreasure() check here
		bool wouldBeCoinDoubler = !isScore && GamePieces.IsTreasure(image);
		bool isCoinDoubler = wouldBeCoinDoubler && GameState.IsCoinDoublerEnabled;	// all of the piece effects (treasures) are also coin doublers, so this check is sufficient
		doublerObject.SetActive(isCoinDoubler);
				
		// Negative scores are tinted red, and they rise and fade at their own rates.
		scoreColor = (score < 0) ? new Color(1, 0.5f, 0.5f) : Color.white;
		scoreText.text =  score.ToString();

		Sprite sprite = GameState.Instance.GetSpriteHighlight(image);
		sprite.ShowOnAtWidth(GetComponent<Renderer>(), transform.localScale.x);
		
        Start();
	}
	
	public void CreateRankChing(Ranking.ID image, string title)
	{
		actualRaiseRate = raiseRate;
		actualFadeRate = fadeRate;

		// store the original dims
		EnsureSavedPreUseState();
		
		// then restore them
        ResetToPreUseState();
		
		scoreText.text = title;
		GetComponent<Renderer>().sharedMaterial = GameState.Instance.ResolveRankMaterial(image);
		doublerObject.SetActive(false);
		
        Start();
	}
	
	/// <summary>
	/// Runs only once, on first use; originalHeight stays -1 until then and marks the state as
	/// unsaved. Later calls keep the first pooled dimensions.
	/// </summary>
	private void EnsureSavedPreUseState()
	{
		if(originalHeight >= 0)
			return;
		
		// store the original dims
		originalHeight = transform.localScale.y;
        originalUVArray = GetComponent<MeshFilter>().mesh.uv;		
	}
	
	/// <summary>
	/// Restores the saved y scale and UVs, which sprite sizing may have changed on an earlier use;
	/// z scale is set to 0.
	/// </summary>
	private void ResetToPreUseState()
	{
		// then restore them
		transform.localScale = new Vector3(transform.localScale.x, originalHeight, 0);
        GetComponent<MeshFilter>().mesh.uv = originalUVArray;
	}

    // Use this for initialization
    void Start()
    {
		// Rises 2 units above the spawn point at fixed depth -2.
		Vector3 start = transform.position;
		Vector3 end = transform.position;
		
		end.z = -2;
		start.z = -2;
		
		end.y += 2;

		raisePos = new Timers.LerpVector(start, end, actualRaiseRate);		
        raisePos.StartTimer();

        isActive = true;
		startTime = Time.timeSinceLevelLoad;
    }
	
	private float TimeSinceChingStart
	{
		get { return Time.timeSinceLevelLoad - startTime; }
	}

	// returns a float from 0 to 1 that describes how close to the end of this score ching we are
	private float FadeT
	{
		// For example, with fadeRate 0.5, 0.25 seconds in gives 0.5; the ching ends at 1.
		get { return Mathf.InverseLerp(0, actualFadeRate, TimeSinceChingStart); }
	}
	
	
    void Update()
    {
        if (!isActive)
            return;

		float fadeT = FadeT;
		// Once faded out, the object goes back to the pool and stops updating until it is created
		// again.
		if (fadeT >= 1)
		{
			isActive = false;
			ScoreList.Instance.ReleaseScoreChing(gameObject);
			return;
		}

		
        float imageAlpha = imageAlphaOverT.Evaluate(fadeT);
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, imageAlpha);

        gameObject.transform.position = raisePos.Position;
        
        float scoreAlpha = scoreAlphaOverT.Evaluate(fadeT);
		scoreText.GetComponent<Renderer>().material.color = new Color(scoreColor.r, scoreColor.g, scoreColor.b, scoreAlpha);
		
		// and the coin doubler shares the alpha with the score
		Color doublerC = doublerObject.GetComponent<Renderer>().material.color;
		doublerC.a = scoreAlpha;
		doublerObject.GetComponent<Renderer>().material.color = doublerC;        
    }
}
