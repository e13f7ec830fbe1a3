using System;
using UnityEngine;

/// <summary>
/// The player's lasting state: coins, moves, unlocks and the saved game of each play style, kept in
/// PlayerPrefs, with the score and round of the game in play. Loaded once and kept across levels.
/// </summary>
public class GameState : MonoBehaviour
{
	// The moves a new player starts with.
	const int StartingMoves = 500;
	// The wait from one Boom Town trial game to the next.
	const int BoomTownTrialHours = 24;

	public static GameState Instance { get; private set; }

	// The highlight look of each piece, one image a piece named as its table.
	public SpriteSheet highlights;
	// The bubble a talking villager shows.
	public VillagerSpeechBubble villagerSpeechBubble;

	public event Action GoldChanged;
	public event Action UnlimitedMovesChanged;

	public int Score { get; set; }
	public int Round { get; set; }
	public int PointsLostToRobin { get; set; }
	public bool IsTutorialRequested { get; set; }
	// The analytics id of the game being played.
	public string phantasmGameID { get; set; }
	// Boom Town: the seconds left, the overlays that hold the countdown, and the score multiplier.
	public float boomTownTimeRemaining;
	public int boomTownTimePausedCount;
	public float boomTownCombo = 1f;
	// The Boom Town perks chosen for the game being started, and what they cost.
	public int boomtownPerkCost;
	public bool boomTownPerkExtraTime, boomTownPerkExtraCrystals, boomTownPerkFewerBears, boomTownPerkNoBushes;

	static readonly GamePieces.ID[] Seasons = { GamePieces.ID.SKIN_AUTUMN, GamePieces.ID.SKIN_WINTER, GamePieces.ID.SKIN_SPRING, GamePieces.ID.SKIN_CANDY };
	static readonly GamePieces.ID[] Animals = { GamePieces.ID.ITEM_CAT, GamePieces.ID.ITEM_DOG, GamePieces.ID.ITEM_PIG, GamePieces.ID.ITEM_HORSE };

	public GameSkins Skins { get; private set; }

	void Awake()
	{
		Instance = this;
		Skins = new GameSkins();
		StoreManager.Instance.successEvent += PurchaseSucceeded;
	}

	void OnDestroy()
	{
		StoreManager.Instance.successEvent -= PurchaseSucceeded;
	}

	// The screen's size when last seen: a change, as when the device turns, is told to every
	// object as OnScreenResized, once this frame's updates have fitted the camera to it.
	int screenWidth = Screen.width, screenHeight = Screen.height;

	void LateUpdate()
	{
		if (Screen.width == screenWidth && Screen.height == screenHeight)
			return;
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
			go.SendMessage("OnScreenResized", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>What a paid product grants: turns, skins, animals, the coin doubler or its coins.</summary>
	void PurchaseSucceeded(BillingItem item)
	{
		switch (item.gameId) {
		case "unlimited":
			HasUnlimitedMoves = true;
			break;
		case "allseasons":
			foreach (GamePieces.ID skin in Seasons)
				UnlockDecoration(skin);
			break;
		case "autumn":
		case "winter":
		case "spring":
		case "candy":
			UnlockDecoration(GamePieces.FindIDFromName("SKIN_" + item.gameId));
			break;
		case "animals":
			foreach (GamePieces.ID animal in Animals)
				UnlockDecoration(animal);
			break;
		case "coins_doubler":
			PlayerPrefs.SetInt("CoinDoubler", 1);
			break;
		default:
			Gold += int.Parse(item.customData);
			break;
		}
	}

	// ---- store ----

	public bool IsSkin(GamePieces.ID piece)
	{
		return Array.IndexOf(Seasons, piece) >= 0;
	}

	/// <summary>Skins and animals: bought once, then turned on and off.</summary>
	public bool IsDecoration(GamePieces.ID piece)
	{
		return IsSkin(piece) || Array.IndexOf(Animals, piece) >= 0 || piece == GamePieces.ID.SKIN_ALLSEASONS || piece == GamePieces.ID.ITEM_ANIMALS;
	}

	public bool IsDecorationUnlocked(GamePieces.ID piece)
	{
		return PlayerPrefs.GetInt("Decoration_" + piece, 0) == 1;
	}

	public bool IsDecorationEnabled(GamePieces.ID piece)
	{
		return PlayerPrefs.GetInt("DecorationEnabled_" + piece, 0) == 1;
	}

	/// <summary>A decoration bought is turned on.</summary>
	public void UnlockDecoration(GamePieces.ID piece)
	{
		PlayerPrefs.SetInt("Decoration_" + piece, 1);
		SetDecorationEnabled(piece, true);
	}

	public void SetDecorationEnabled(GamePieces.ID piece, bool enabled)
	{
		PlayerPrefs.SetInt("DecorationEnabled_" + piece, enabled ? 1 : 0);
	}

	public bool HasAllSeasons {
		get { return Array.TrueForAll(Seasons, IsDecorationUnlocked); }
	}

	public bool HasAllAnimals {
		get { return Array.TrueForAll(Animals, IsDecorationUnlocked); }
	}

	/// <summary>How many more of the piece the store sells in this game: its limit less those bought.</summary>
	public int GetNumStoreItemsRemainingID(GamePieces.ID piece)
	{
		Database entry = GameDatabase.Instance.StoreGroupDB.GetSubDB(piece.ToString().ToLower());
		int limit = entry == null ? 0 : entry.GetIntValue("limit", 0);
		return Mathf.Max(0, limit - PlayerPrefs.GetInt("StoreBought_" + piece, 0));
	}

	public void CountStorePurchase(GamePieces.ID piece)
	{
		PlayerPrefs.SetInt("StoreBought_" + piece, PlayerPrefs.GetInt("StoreBought_" + piece, 0) + 1);
	}

	/// <summary>A new game: the store's limits start again.</summary>
	public void ResetStorePurchases()
	{
		foreach (GamePieces.ID piece in Enum.GetValues(typeof(GamePieces.ID)))
			PlayerPrefs.DeleteKey("StoreBought_" + piece);
	}

	public int Gold {
		get { return PlayerPrefs.GetInt("Gold", 0); }
		set {
			PlayerPrefs.SetInt("Gold", value);
			if (GoldChanged != null)
				GoldChanged();
		}
	}

	public int MovesRemaining {
		get { return PlayerPrefs.GetInt("MovesRemaining", StartingMoves); }
		set { PlayerPrefs.SetInt("MovesRemaining", value); }
	}

	public bool HasUnlimitedMoves {
		get { return PlayerPrefs.GetInt("UnlimitedMoves", 0) == 1; }
		set {
			PlayerPrefs.SetInt("UnlimitedMoves", value ? 1 : 0);
			if (UnlimitedMovesChanged != null)
				UnlimitedMovesChanged();
		}
	}

	/// <summary>The relives the player has bought and not used.</summary>
	public int aliveCount {
		get { return PlayerPrefs.GetInt("TripleTown_ReLive", 0); }
		set { PlayerPrefs.SetInt("TripleTown_ReLive", value); }
	}

	public bool HasRatedGame {
		get { return PlayerPrefs.GetInt("RatedGame", 0) == 1; }
		set { PlayerPrefs.SetInt("RatedGame", value ? 1 : 0); }
	}

	/// <summary>When the next Boom Town trial game may start, for a player without unlimited moves.</summary>
	public DateTime boomTownTrialUnlockTime {
		get { return new DateTime(long.Parse(PlayerPrefs.GetString("BoomTownTrialUnlockTime", "0"))); }
	}

	/// <summary>A trial game has started, an event's too: the next one waits BoomTownTrialHours.</summary>
	public void ResetBoomTownTrialUnlockTime(string igniteEventId)
	{
		PlayerPrefs.SetString("BoomTownTrialUnlockTime", DateTime.Now.AddHours(BoomTownTrialHours).Ticks.ToString());
	}

	/// <summary>A watched video opens the next trial game now.</summary>
	public void UnlockBoomTownTrial()
	{
		PlayerPrefs.SetString("BoomTownTrialUnlockTime", DateTime.Now.Ticks.ToString());
	}

	public bool IsBoomTownLocked {
		get { return !HasUnlimitedMoves && boomTownTrialUnlockTime > DateTime.Now; }
	}

	// Treasures pay double once the coin doubler is bought.
	public static bool IsCoinDoublerEnabled {
		get { return PlayerPrefs.GetInt("CoinDoubler", 0) == 1; }
	}

	public static bool IsTutorialDone {
		get { return PlayerPrefs.GetInt("TutorialDone", 0) == 1; }
		set { PlayerPrefs.SetInt("TutorialDone", value ? 1 : 0); }
	}

	// The mode the next GameBoard level plays, as the map chooser left it.
	public GameGrid.PlayStyle SavedPlayStyle {
		get { return (GameGrid.PlayStyle)PlayerPrefs.GetInt("SavedPlayStyle", (int)GameGrid.PlayStyle.Tiny); }
		set { PlayerPrefs.SetInt("SavedPlayStyle", (int)value); }
	}

	public Multiplayer SavedMultiplayerFlag {
		get { return (Multiplayer)PlayerPrefs.GetInt("SavedMultiplayer", (int)Multiplayer.Disabled); }
		set { PlayerPrefs.SetInt("SavedMultiplayer", (int)value); }
	}

	public bool IsIgniteEvent {
		get { return PlayerPrefs.GetInt("IsIgniteEvent", 0) == 1; }
		set { PlayerPrefs.SetInt("IsIgniteEvent", value ? 1 : 0); }
	}

	public string IgniteEventId {
		get { return PlayerPrefs.GetString("IgniteEventId", ""); }
		set { PlayerPrefs.SetString("IgniteEventId", value ?? ""); }
	}

	// One saved game for each style, match and event.
	static string SaveKey(GameGrid.PlayStyle style, Multiplayer multiplayer, bool isIgniteEvent, string igniteEventId)
	{
		string key = "SaveGame_" + style + "_" + multiplayer;
		return isIgniteEvent ? key + "_" + igniteEventId : key;
	}

	public bool IsSaveGamePresentForStyle(GameGrid.PlayStyle style, Multiplayer multiplayer, bool isIgniteEvent, string igniteEventId)
	{
		return PlayerPrefs.HasKey(SaveKey(style, multiplayer, isIgniteEvent, igniteEventId));
	}

	/// <summary>Keeps a saved game; "init" marks a new game that the grid sets up when it loads.</summary>
	public void StoreSaveGame(GameGrid.PlayStyle style, Multiplayer multiplayer, bool isIgniteEvent, string igniteEventId, string save)
	{
		PlayerPrefs.SetString(SaveKey(style, multiplayer, isIgniteEvent, igniteEventId), save);
	}

	/// <summary>The saved game, or null when there is none.</summary>
	public string LoadSaveGame(GameGrid.PlayStyle style, Multiplayer multiplayer, bool isIgniteEvent, string igniteEventId)
	{
		string key = SaveKey(style, multiplayer, isIgniteEvent, igniteEventId);
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : null;
	}

	public void DeleteSaveGame(GameGrid.PlayStyle style, Multiplayer multiplayer, bool isIgniteEvent, string igniteEventId)
	{
		PlayerPrefs.DeleteKey(SaveKey(style, multiplayer, isIgniteEvent, igniteEventId));
	}

	public bool GetHasEverPlayedMode(GameGrid.PlayStyle style, string igniteEventId)
	{
		return PlayerPrefs.GetInt("EverPlayed_" + style + igniteEventId, 0) == 1;
	}

	public void SetHasEverPlayedMode(GameGrid.PlayStyle style, string igniteEventId)
	{
		PlayerPrefs.SetInt("EverPlayed_" + style + igniteEventId, 1);
	}

	/// <summary>A whole number from min to max, both included.</summary>
	public static int RandRange(int min, int max)
	{
		return UnityEngine.Random.Range(min, max + 1);
	}

	public static float RandRange(float min, float max)
	{
		return UnityEngine.Random.Range(min, max);
	}

	public static bool IsLandscape {
		get { return Screen.width > Screen.height; }
	}

	public static bool IsHDDisplay {
		get { return Mathf.Max(Screen.width, Screen.height) >= 960; }
	}

	public DeviceOrientation Orientation {
		get { return Input.deviceOrientation; }
	}

	public float SystemAspectRatio {
		get { return (float)Screen.width / Screen.height; }
	}

	/// <summary>The piece's name in the current language, from its title in the piece table.</summary>
	public string ResolveItemName(GamePieces.ID piece)
	{
		Database db = GameDatabase.Instance.PieceDB.GetSubDB(piece.ToString().ToLower());
		return db == null ? piece.ToString() : Localize.Instance.GetText(db.GetStringValue("title"));
	}

	public Material ResolveRankMaterial(Ranking.ID rank)
	{
		return (Material)Resources.Load("Ranks/" + rank, typeof(Material));
	}

	public Sprite GetSpriteHighlight(GamePieces.ID piece)
	{
		return highlights.GetSprite(piece.ToString().ToLower());
	}

	/// <summary>The piece's look: its material under Resources/Pieces (a blank one where the art is missing).</summary>
	public Material ResolveMaterial(GamePieces.ID piece)
	{
		if (piece == GamePieces.ID.None)
			return null;
		return (Material)Resources.Load("Pieces/" + piece.ToString().ToLower(), typeof(Material));
	}
}
