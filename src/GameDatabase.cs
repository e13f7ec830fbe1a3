using UnityEngine;

/// <summary>
/// The game's tables, built once by MainDatabase: the piece table of each play style, the ranks
/// and the store catalogues.
/// </summary>
public class GameDatabase
{
	static GameDatabase s_instance;
	public static GameDatabase Instance {
		get {
			if (s_instance == null)
				s_instance = new GameDatabase();
			return s_instance;
		}
	}

	Database db = new MainDatabase().DB;

	/// <summary>The piece table of the style being played.</summary>
	public Database PieceDB {
		get { return GetPieceDB(GameGrid.Instance ? GameGrid.Instance.GamePlayStyle : GameState.Instance.SavedPlayStyle); }
	}

	/// <summary>The store's catalogue for the style being played.</summary>
	public Database StoreGroupDB {
		get {
			bool boomTown = (GameGrid.Instance ? GameGrid.Instance.GamePlayStyle : GameState.Instance.SavedPlayStyle) == GameGrid.PlayStyle.BoomTown;
			return db.GetSubDB(boomTown ? "store_boomtown" : "store").GetSubDB("group1");
		}
	}

	public Database RankDB {
		get { return db.GetSubDB("ranks"); }
	}

	public int GetScoreForRank(Ranking.ID rank)
	{
		return RankDB.GetSubDB(rank.ToString()).GetIntValue("score", 0);
	}

	/// <summary>The highest rank the score has reached; None below the first.</summary>
	public Ranking.ID GetRankFromScore(int score)
	{
		Ranking.ID reached = Ranking.ID.None;
		for (int i = 0; i < Ranking.Length; i++) {
			if (GetScoreForRank((Ranking.ID)i) <= score)
				reached = (Ranking.ID)i;
		}
		return reached;
	}

	/// <summary>The score of the next rank above the score; int.MaxValue above the top rank.</summary>
	public int GetNextRankGoal(int score)
	{
		for (int i = 0; i < Ranking.Length; i++) {
			if (GetScoreForRank((Ranking.ID)i) > score)
				return GetScoreForRank((Ranking.ID)i);
		}
		return int.MaxValue;
	}

	/// <summary>The score of the rank reached.</summary>
	public int GetCurrentRankScore(int score)
	{
		Ranking.ID rank = GetRankFromScore(score);
		return rank == Ranking.ID.None ? 0 : GetScoreForRank(rank);
	}

	public string GetRankName(int score)
	{
		Ranking.ID rank = GetRankFromScore(score);
		return rank == Ranking.ID.None ? "" : RankDB.GetSubDB(rank.ToString()).GetLocalizedStringValue("title");
	}

	public Database GetPieceDB(GameGrid.PlayStyle style)
	{
		switch (style) {
		case GameGrid.PlayStyle.Lakes:
			return db.GetSubDB("lakesclassic");
		case GameGrid.PlayStyle.AnimalKingdom:
			return db.GetSubDB("robinbear");
		case GameGrid.PlayStyle.BearAttack:
			return db.GetSubDB("bearattack");
		case GameGrid.PlayStyle.BoomTown:
			return db.GetSubDB("boomtown");
		default:
			return db.GetSubDB("gamepieces");
		}
	}
}
