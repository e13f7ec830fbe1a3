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
