/*
 * Shows the player's gold and rank sprite, redrawing only on frames where the gold total has
 * changed.
 */
using UnityEngine;

class UIBank : Ranking
{
	public TextMesh gold;
	public TextMesh title;
	
	/// <summary>
	/// This start value forces a draw on the first Update unless gold equals it.
	/// </summary>
	int lastGold = -9999;
	
	void Start() 
	{
		Setup (10);
	}
	
	void Update()
	{
		int currentGold = GameState.Instance.Gold;
		if (currentGold == lastGold)
		{
			return;
		}
		
		lastGold = currentGold;
		
		ClearSprites();
		Ranking.ID rankid = GameDatabase.Instance.GetRankFromScore(GameState.Instance.Score);
		if (rankid != Ranking.ID.None)
		{
			DrawSprite(rankid, -1, -1, 1, 1);
		}
		
		gold.text = currentGold.ToString();
	}
}
