using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using VeldeNia.Tiles;

/// <summary>
/// The board and its rules. The piece in hand goes on an empty cell; a 4-connected region of like
/// pieces of at least the piece's match_to_upgrade, the placed one included, becomes one piece of
/// its "build" on the placed cell, which may match again. Each placed or built piece pays its
/// "score". The next piece comes from the piece stack, else by the "spawn" weights of the pieces
/// whose start_at_round has come. Cell (0, 0) is the stash: touching it swaps the piece in hand
/// with the stored one. The game ends when the board is full, paying the final_coins of the pieces
/// on it and opening the game-over dialog, whose button opens the map chooser; the in-game menu
/// waits until that dialog is closed. A start with no game saved deals one and opens the chooser.
/// Touches come through the InputDispatcher, on the grid's collider.
/// The special pieces:
/// - Bears, the one just placed too, walk to a free neighbouring cell after each move, ninja bears jump to any free cell, and
///   the robin bear takes RobinTheft points for each step. A group of touching bears where none
///   has a free neighbour becomes tombstones, which merge up their own chain.
/// - A crystal becomes the piece that makes the best match around it (the one whose build scores
///   most), else a rock.
/// - A bomb removes the piece it is put on, paying its bombscore; a bear becomes a tombstone. On an
///   empty cell there is nothing to blow up, and the bomb is left as a rock.
/// - A touched treasure pays its clickcoins as coins and leaves the cell.
/// Boom Town is timed: BoomTownSeconds count down while no overlay pauses them, and the game ends at
/// zero. Each built piece with a bonus_combo raises the combo by it, and every score won is
/// multiplied by the combo. The perks bought for a game add BoomTownExtraSeconds, deal BoomTownExtraCrystals
/// crystals first, halve the bears' spawn weight, or keep bushes from spawning.
/// The tutorial (Tutorial.cs) plays on its own board, a step at a time: after the step's delay its
/// piece is dealt, its cells are marked and its dialog opens. A step with a forced cell takes only
/// that cell, then its freeplay moves, if any, go anywhere; a step with neither goes on when its
/// dialog is closed, and the Store1 dialog opens the store, which goes on by itself. After the
/// last step the tutorial is done and the map chooser opens.
/// </summary>
public class GameGrid : GuiObject
{
	public enum PlayStyle { Tiny, Lakes, AnimalKingdom, BearAttack, BoomTown, Tutorial }

	public static GameGrid Instance { get; private set; }

	const int RobinTheft = 100;
	const float BoomTownSeconds = 180f;
	const float BoomTownExtraSeconds = 60f;
	const int BoomTownExtraCrystals = 3;

	public int width = 6;
	public int height = 6;
	public HUDController hudController;
	public Recipes recipes;
	public DarkenScreen darkenBackground;
	public GridSelection selection;
	public GameObject gameOverDialog;
	public GameObject chooseMap;
	public GameObject store;
	public GameObject cellMarker;
	public GameObject villager;
	public GameObject welcomeBack;
	public GameObject newsletter;
	// A relive is being bought for the ended game: it is used once the purchase has paid for one.
	public bool isPurchaseAlive;
	int aliveCountSeen;
	public float tutorialDelay;

	GameItem[] items;
	GameItem nextItem;
	GameItem storage;
	List<GamePieces.ID> pieceStack = new List<GamePieces.ID>();
	Undo undo = new Undo();
	Dictionary<GamePieces.ID, int> placed = new Dictionary<GamePieces.ID, int>();
	Dictionary<GamePieces.ID, int> matched = new Dictionary<GamePieces.ID, int>();
	int overX = -1, overY = -1;
	GameObject gameOverShown;
	int finalCoins;

	public PlayStyle GamePlayStyle { get; private set; }
	public bool IsGameOver { get; set; }
	public bool runTutorial { get; set; }
	public event Action TutorialFinished;

	public bool allowDialogs {
		get { return gameOverShown == null; }
	}
	// Pulses the size of the piece in hand.
	public Timers.LerpFloat PulseTimer { get; private set; }

	public int Width {
		get { return width; }
	}

	public int Height {
		get { return height; }
	}

	void Awake()
	{
		Instance = this;
		// Known from the start, for the HUD parts that show in one style only. A new player with no
		// game saved, or one who asks for it, plays the tutorial.
		GameState state = GameState.Instance;
		runTutorial = state.IsTutorialRequested || (!GameState.IsTutorialDone
			&& !state.IsSaveGamePresentForStyle(state.SavedPlayStyle, state.SavedMultiplayerFlag, state.IsIgniteEvent, state.IgniteEventId));
		GamePlayStyle = runTutorial ? PlayStyle.Tutorial : state.SavedPlayStyle;
		items = new GameItem[width * height];
		for (int i = 0; i < items.Length; i++)
			items[i] = GameItem.CreateItem(GamePieces.ID.None);
		PulseTimer = new Timers.LerpFloat(0f, 0.1f, 0.5f);
		PulseTimer.SetTimerDirection(Timers.TimeDirection.LoopPingPong);
		PulseTimer.StartTimer();
	}

	void Start()
	{
		GameState state = GameState.Instance;
		undo.SetupUndo(this);
		string save = state.LoadSaveGame(GamePlayStyle, state.SavedMultiplayerFlag, state.IsIgniteEvent, state.IgniteEventId);
		string mode = GamePlayStyle.ToString();
		bool multiplayer = state.SavedMultiplayerFlag == Multiplayer.Enabled;
		bool choosing = !runTutorial && save == null && chooseMap && !state.IsIgniteEvent;
		if (runTutorial) {
			StartTutorial();
			PhantasmBinding.SetActiveGameID();
			PhantasmBinding.TrackGameStart(mode, multiplayer);
		}
		else if (choosing)
			// With no game saved the player picks a mode over the empty board; nothing is dealt,
			// saved or played until the picked mode comes back as "init". An event is its own mode.
			Instantiate(chooseMap);
		else if (save == null || save == "init") {
			NewGame();
			PhantasmBinding.SetActiveGameID();
			PhantasmBinding.TrackGameStart(mode, multiplayer);
		}
		else {
			LoadGame(save);
			bool isNewGameId = state.phantasmGameID == null;
			PhantasmBinding.SetActiveGameID(state.phantasmGameID);
			PhantasmBinding.TrackGameLoad(mode, multiplayer, isNewGameId);
		}
		// Outside the tutorial, a start may bring the newsletter sign-up when it is due, else the
		// welcome-back news when they have not been shown for a while.
		if (!runTutorial && newsletter && VeldeNia.TripleTown.NewsletterSignup.ShouldShowAtStart())
			Instantiate(newsletter);
		else if (!runTutorial && welcomeBack && WelcomeBackApi.Instance && WelcomeBackApi.Instance.ShouldShow())
			Instantiate(welcomeBack);
		if (!choosing)
			state.SetHasEverPlayedMode(GamePlayStyle, state.IgniteEventId);
		GridGroundLayer.Instance.DirtyGrid();
		if (hudController) {
			hudController.score.Reset();
			if (hudController.combo)
				hudController.combo.Reset();
		}
		EventHub.RaiseEvent(GameFlowEvents.OnGameStart, GamePlayStyle);
	}

	void Update()
	{
		GameState state = GameState.Instance;
		if (isPurchaseAlive && IsGameOver && state.aliveCount > aliveCountSeen) {
			isPurchaseAlive = false;
			ReAliveGame();
			SkyNet.currentReliveState = SkyNet.ReliveState.Alive;
		}
		aliveCountSeen = state.aliveCount;
		if (GamePlayStyle != PlayStyle.BoomTown || IsGameOver || state.boomTownTimePausedCount > 0)
			return;
		state.boomTownTimeRemaining -= Time.deltaTime;
		if (state.boomTownTimeRemaining <= 0f) {
			state.boomTownTimeRemaining = 0f;
			EndTheGame(true);
		}
	}

	// ---- cells ----

	bool IsStash(int x, int y)
	{
		return x == 0 && y == 0;
	}

	bool InGrid(int x, int y)
	{
		return x >= 0 && y >= 0 && x < width && y < height;
	}

	public GameItem GetPiece(int x, int y)
	{
		return items[y * width + x];
	}

	void SetPiece(int x, int y, GameItem item)
	{
		GameItem old = items[y * width + x];
		if (old != item)
			old.OnDestroy();
		item.x = x;
		item.y = y;
		items[y * width + x] = item;
		item.DrawItem();
		if (old.Piece != item.Piece && Array.IndexOf(Houses, item.Piece) >= 0)
			SpawnVillagers(x, y, item.Piece);
	}

	/// <summary>The cell's centre in the grid's own space: one unit a cell, row 0 at the top.</summary>
	public Vector3 GetGridPos(float x, float y)
	{
		return new Vector3(x - (width - 1) * 0.5f, (height - 1) * 0.5f - y, 0f);
	}

	public Vector3 GetGridPosWorld(float x, float y)
	{
		return transform.TransformPoint(GetGridPos(x, y));
	}

	/// <summary>Lower rows are drawn in front of the rows above them.</summary>
	public float ZDepthForRow(float row)
	{
		return -0.1f * row;
	}

	bool CellAt(Vector3 worldPoint, out int x, out int y)
	{
		Vector3 local = transform.InverseTransformPoint(worldPoint);
		x = Mathf.RoundToInt(local.x + (width - 1) * 0.5f);
		y = Mathf.RoundToInt((height - 1) * 0.5f - local.y);
		return InGrid(x, y);
	}

	public GameItem MouseOverPiece {
		get { return InGrid(overX, overY) ? GetPiece(overX, overY) : null; }
	}

	// ---- input ----

	public override void OnInputEnter(ref RaycastHit hit)
	{
		OnInputMove(ref hit, true);
	}

	public override void OnInputMove(ref RaycastHit hit, bool pressed)
	{
		if (!CellAt(hit.point, out overX, out overY))
			overX = overY = -1;
		else if (selection)
			selection.transform.localPosition = GetGridPos(overX, overY) + Vector3.back * 0.05f;
		ShowRecipe();
	}

	public override void OnInputLeave()
	{
		overX = overY = -1;
		ShowRecipe();
	}

	public override void OnInputRelease(bool releasedOverObject)
	{
		int x = overX, y = overY;
		overX = overY = -1;
		ShowRecipe();
		if (releasedOverObject && InGrid(x, y))
			TouchCell(x, y);
	}

	/// <summary>
	/// While the finger is on a cell: the merge the piece in hand would make there, else the
	/// help of the piece in hand.
	/// </summary>
	void ShowRecipe()
	{
		if (!recipes)
			return;
		List<GamePieces.ID> shown = new List<GamePieces.ID>();
		if (InGrid(overX, overY) && nextItem != null && !IsGameOver) {
			GamePieces.ID piece = nextItem.Piece;
			if (IsStash(overX, overY))
				shown.Add(GamePieces.ID.ITEM_STASH);
			else if (GetPiece(overX, overY).IsEmpty) {
				if (piece == GamePieces.ID.ITEM_CRYSTAL)
					piece = CrystalPiece(overX, overY);
				RegionMap.Region region;
				GamePieces.ID built = BuildAt(overX, overY, piece, out region);
				if (built != GamePieces.ID.None) {
					foreach (Point cell in region.Cells)
						shown.Add(piece);
					shown.Add(built);
				}
			}
			if (shown.Count == 0 && recipes.HasHelperText(nextItem.Piece))
				shown.Add(nextItem.Piece);
		}
		recipes.ShowRecipes(shown.ToArray());
	}

	/// <summary>A touch of a cell: the stash swaps, an empty cell takes the piece in hand. With no game dealt there is none.</summary>
	public void TouchCell(int x, int y)
	{
		if (IsGameOver || nextItem == null)
			return;
		if (runTutorial && !TutorialAllows(x, y)) {
			GameAudio.PlaySoundFX(AudioMgr.ID.TT_UI_CLICK_ILLEGAL);
			return;
		}
		if (IsStash(x, y)) {
			SwapStorage();
			if (runTutorial)
				TutorialMoveMade();
			return;
		}
		GameItem target = GetPiece(x, y);
		bool bomb = nextItem.Piece == GamePieces.ID.ITEM_BOMB;
		if (!target.IsEmpty && !bomb) {
			if (GamePieces.IsTreasure(target.Piece))
				CollectTreasure(x, y);
			return;
		}
		GameState state = GameState.Instance;
		if (!state.HasUnlimitedMoves && state.MovesRemaining <= 0) {
			GameAudio.PlaySoundFX(AudioMgr.ID.TT_OUT_OF_TURNS);
			return;
		}

		undo.SnapshotGrid();
		GameItem item = nextItem;
		nextItem = null;
		Count(placed, item.Piece);
		if (bomb)
			Bomb(x, y);
		else {
			SetPiece(x, y, item);
			AddScore(item.Piece, PieceInt(item.Piece, "score"), x, y);
			if (item.Piece == GamePieces.ID.ITEM_CRYSTAL) {
				SetPiece(x, y, GameItem.CreateItem(CrystalPiece(x, y)));
				if (GetPiece(x, y).Piece == GamePieces.ID.ITEM_ROCK)
					GameAudio.PlaySoundFX(AudioMgr.ID.TT_CRYSTAL_TO_ROCK);
			}
			Merge(x, y);
		}
		TrapBears();
		MoveBears();
		ScareVillagers();

		state.Round++;
		if (!state.HasUnlimitedMoves)
			state.MovesRemaining--;
		DealNextItem();
		undo.SnapshotNewPiece();
		if (IsBoardFull())
			EndTheGame(true);
		else
			SaveGame(false);
		if (runTutorial)
			TutorialMoveMade();
	}

	// A swap is no move to take back, and the last move's snapshot no longer fits the hand.
	void SwapStorage()
	{
		undo.CanUndo = false;
		GameItem stored = storage;
		storage = nextItem;
		if (stored != null)
			nextItem = stored;
		else
			DealNextItem();
		GameAudio.PlaySoundFX(AudioMgr.ID.TT_UI_ITEM_SWAP);
		SaveGame(false);
	}

	void CollectTreasure(int x, int y)
	{
		int coins = PieceInt(GetPiece(x, y).Piece, "clickcoins");
		GameState.Instance.Gold += coins;
		if (ScoreList.Instance)
			ScoreList.Instance.AddToScoreList(GetPiece(x, y).Piece, coins, x, y, false, -1);
		SetPiece(x, y, GameItem.CreateItem(GamePieces.ID.None));
		undo.CanUndo = false;
		SaveGame(false);
	}

	void Bomb(int x, int y)
	{
		GameItem target = GetPiece(x, y);
		if (target.IsEmpty) {
			SetPiece(x, y, GameItem.CreateItem(GamePieces.ID.ITEM_ROCK));
			Merge(x, y);
			return;
		}
		AddScore(target.Piece, PieceInt(target.Piece, "bombscore"), x, y);
		GameAudio.PlaySoundFX(AudioMgr.ID.TT_BOT_ARRIVE);
		if (target.IsBear) {
			SetPiece(x, y, GameItem.CreateItem(GamePieces.ID.ITEM_TOMBSTONE));
			Merge(x, y);
		}
		else
			SetPiece(x, y, GameItem.CreateItem(GamePieces.ID.None));
	}

	GamePieces.ID CrystalPiece(int x, int y)
	{
		GamePieces.ID best = GamePieces.ID.None;
		int bestScore = -1;
		foreach (Point step in Point.neighbour4) {
			int nx = x + step.x, ny = y + step.y;
			if (!InGrid(nx, ny) || IsStash(nx, ny))
				continue;
			GamePieces.ID candidate = GetPiece(nx, ny).Piece;
			RegionMap.Region region;
			GamePieces.ID built = BuildAt(x, y, candidate, out region);
			if (built != GamePieces.ID.None && PieceInt(built, "score") > bestScore) {
				best = candidate;
				bestScore = PieceInt(built, "score");
			}
		}
		return best == GamePieces.ID.None ? GamePieces.ID.ITEM_ROCK : best;
	}

	List<Point> FreeNeighbours(int x, int y)
	{
		List<Point> free = new List<Point>();
		foreach (Point step in Point.neighbour4) {
			int nx = x + step.x, ny = y + step.y;
			if (InGrid(nx, ny) && !IsStash(nx, ny) && GetPiece(nx, ny).IsEmpty)
				free.Add(new Point(nx, ny));
		}
		return free;
	}

	void TrapBears()
	{
		foreach (RegionMap.Region region in RegionMap.Create(width, height, (i, j) => InGrid(i, j) && !IsStash(i, j) && GetPiece(i, j).IsBear)) {
			bool free = false;
			foreach (Point cell in region.Cells)
				free |= FreeNeighbours(cell.x, cell.y).Count > 0;
			if (free)
				continue;
			Point last = new Point(0, 0);
			foreach (Point cell in region.Cells) {
				SetPiece(cell.x, cell.y, GameItem.CreateItem(GamePieces.ID.ITEM_TOMBSTONE));
				last = cell;
			}
			GameAudio.PlaySoundFX(AudioMgr.ID.TT_BEAR_STUCK_SMALL);
			Merge(last.x, last.y);
		}
	}

	void MoveBears()
	{
		List<Point> bears = new List<Point>();
		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++) {
				if (GetPiece(x, y).IsBear)
					bears.Add(new Point(x, y));
			}
		}
		foreach (Point from in bears) {
			GameItem bear = GetPiece(from.x, from.y);
			List<Point> free = bear.IsNinja ? EmptyCells() : FreeNeighbours(from.x, from.y);
			if (free.Count == 0)
				continue;
			Point to = free[GameState.RandRange(0, free.Count - 1)];
			GameItem left = GameItem.CreateItem(GamePieces.ID.None);
			left.x = from.x;
			left.y = from.y;
			items[from.y * width + from.x] = left;
			SetPiece(to.x, to.y, bear);
			bear.Bear.Stepped();
			if (bear.Piece == GamePieces.ID.ITEM_ROBINBEAR) {
				int taken = Mathf.Min(RobinTheft, GameState.Instance.Score);
				AddScore(bear.Piece, -taken, to.x, to.y);
				GameState.Instance.PointsLostToRobin += taken;
			}
		}
	}

	List<Point> EmptyCells()
	{
		List<Point> cells = new List<Point>();
		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++) {
				if (!IsStash(x, y) && GetPiece(x, y).IsEmpty)
					cells.Add(new Point(x, y));
			}
		}
		return cells;
	}

	// ---- rules ----

	/// <summary>Adds the points to the score; the HUD shows them rising from the cell.</summary>
	void AddScore(GamePieces.ID piece, int points, int x, int y)
	{
		if (GamePlayStyle == PlayStyle.BoomTown && points > 0)
			points = Mathf.RoundToInt(points * GameState.Instance.boomTownCombo);
		GameState.Instance.Score += points;
		if (ScoreList.Instance && points != 0)
			ScoreList.Instance.AddToScoreList(piece, points, x, y, true, GameState.Instance.Score);
	}

	// The piece's entry in the table of the style being played; null for a piece it lacks.
	Database PieceTable(GamePieces.ID piece)
	{
		return GameDatabase.Instance.PieceDB.GetSubDB(piece.ToString().ToLower());
	}

	int PieceInt(GamePieces.ID piece, string key)
	{
		Database db = PieceTable(piece);
		return db == null ? 0 : db.GetIntValue(key, 0);
	}

	static void Count(Dictionary<GamePieces.ID, int> counts, GamePieces.ID piece)
	{
		int n;
		counts.TryGetValue(piece, out n);
		counts[piece] = n + 1;
	}

	// The region that a piece on cell x,y would join, the cell included.
	RegionMap.Region RegionAt(int x, int y, GamePieces.ID piece)
	{
		return RegionMap.CreateRegionFromSeed(x, y, (i, j) => InGrid(i, j) && !IsStash(i, j) && ((i == x && j == y) || GetPiece(i, j).Piece == piece));
	}

	/// <summary>
	/// The piece that a piece on cell x,y builds with the region it joins there; None when the
	/// region is short of its match_to_upgrade or the piece builds nothing.
	/// </summary>
	GamePieces.ID BuildAt(int x, int y, GamePieces.ID piece, out RegionMap.Region region)
	{
		region = RegionAt(x, y, piece);
		Database db = PieceTable(piece);
		int need = db == null ? 0 : db.GetIntValue("match_to_upgrade", 0);
		if (need <= 0 || region.CellCount < need)
			return GamePieces.ID.None;
		return GamePieces.FindIDFromName(db.GetStringValue("build"));
	}

	/// <summary>Merges the region at the placed cell up the chain for as long as it matches.</summary>
	void Merge(int x, int y)
	{
		while (true) {
			GamePieces.ID piece = GetPiece(x, y).Piece;
			RegionMap.Region region;
			GamePieces.ID built = BuildAt(x, y, piece, out region);
			if (built == GamePieces.ID.None)
				return;
			foreach (Point cell in region.Cells) {
				SetPiece(cell.x, cell.y, GameItem.CreateItem(GamePieces.ID.None));
				Count(matched, piece);
			}
			SetPiece(x, y, GameItem.CreateItem(built));
			float bonus = PieceTable(built) == null ? 0f : PieceTable(built).GetFloatValue("bonus_combo", 0f);
			if (bonus > 0f) {
				GameState.Instance.boomTownCombo += bonus;
				if (hudController && hudController.combo)
					hudController.combo.AddCombo(bonus);
			}
			AddScore(built, PieceInt(built, "score"), x, y);
			int combo = PieceTable(piece).GetIntValue("combosound", 1);
			GameAudio.PlaySoundFX(combo >= 5 ? AudioMgr.ID.TT_COMBO_LVL_05 : combo == 4 ? AudioMgr.ID.TT_COMBO_LVL_04
				: combo == 3 ? AudioMgr.ID.TT_COMBO_LVL_03 : combo == 2 ? AudioMgr.ID.TT_COMBO_LVL_02 : AudioMgr.ID.TT_COMBO_LVL_01);
		}
	}

	bool IsBoardFull()
	{
		return EmptyCells().Count == 0;
	}

	/// <summary>A piece drawn by weight from the tables' entries with a weight above 0.</summary>
	GamePieces.ID PickByWeight(Func<Database, int> weight, Func<Database, bool> allowed)
	{
		Database pieces = GameDatabase.Instance.PieceDB;
		int total = 0;
		for (int i = 0; i < pieces.GetNumSubDB(); i++) {
			Database db = pieces.GetSubDB(i);
			if (allowed(db))
				total += Mathf.Max(0, weight(db));
		}
		if (total <= 0)
			return GamePieces.ID.None;
		int pick = GameState.RandRange(0, total - 1);
		for (int i = 0; i < pieces.GetNumSubDB(); i++) {
			Database db = pieces.GetSubDB(i);
			if (!allowed(db))
				continue;
			pick -= Mathf.Max(0, weight(db));
			if (pick < 0)
				return GamePieces.FindIDFromName(db.DBName);
		}
		return GamePieces.ID.None;
	}

	GameItem SpawnItem()
	{
		int round = GameState.Instance.Round;
		GameState state = GameState.Instance;
		return GameItem.CreateItem(PickByWeight(db => {
			int spawn = db.GetIntValue("spawn", 0);
			if (GamePlayStyle == PlayStyle.BoomTown && state.boomTownPerkFewerBears && db.DBName == "item_bear")
				return spawn / 2;
			if (GamePlayStyle == PlayStyle.BoomTown && state.boomTownPerkNoBushes && db.DBName == "item_bush")
				return 0;
			return spawn;
		}, db => db.GetIntValue("start_at_round", 0) <= round));
	}

	void DealNextItem()
	{
		if (pieceStack.Count > 0) {
			nextItem = GameItem.CreateItem(pieceStack[pieceStack.Count - 1]);
			pieceStack.RemoveAt(pieceStack.Count - 1);
		}
		else
			nextItem = SpawnItem();
	}

	/// <summary>
	/// The start board: half the cells, each piece drawn by start_distribution up to its
	/// max_at_start, after the min_at_start of each, and never a ready match.
	/// </summary>
	void FillStartBoard()
	{
		Dictionary<GamePieces.ID, int> onBoard = new Dictionary<GamePieces.ID, int>();
		List<GamePieces.ID> required = new List<GamePieces.ID>();
		Database pieces = GameDatabase.Instance.PieceDB;
		for (int i = 0; i < pieces.GetNumSubDB(); i++) {
			for (int n = pieces.GetSubDB(i).GetIntValue("min_at_start", 0); n > 0; n--)
				required.Add(GamePieces.FindIDFromName(pieces.GetSubDB(i).DBName));
		}
		int toPlace = width * height / 2;
		for (int tries = 0; toPlace > 0 && tries < 1000; tries++) {
			GamePieces.ID piece = required.Count > 0 ? required[0] : PickByWeight(db => db.GetIntValue("start_distribution", 0), db => {
				int count;
				onBoard.TryGetValue(GamePieces.FindIDFromName(db.DBName), out count);
				return count < db.GetIntValue("max_at_start", 0);
			});
			if (piece == GamePieces.ID.None)
				return;
			int x = GameState.RandRange(0, width - 1), y = GameState.RandRange(0, height - 1);
			if (IsStash(x, y) || !GetPiece(x, y).IsEmpty)
				continue;
			SetPiece(x, y, GameItem.CreateItem(piece));
			int need = PieceInt(piece, "match_to_upgrade");
			if (need > 0 && RegionAt(x, y, piece).CellCount >= need) {
				SetPiece(x, y, GameItem.CreateItem(GamePieces.ID.None));
				continue;
			}
			if (required.Count > 0)
				required.RemoveAt(0);
			Count(onBoard, piece);
			toPlace--;
		}
	}

	// ---- game ----

	// An empty board and the numbers of a game not yet begun.
	void ClearGame()
	{
		GameState state = GameState.Instance;
		state.Score = 0;
		state.Round = 0;
		state.PointsLostToRobin = 0;
		state.ResetStorePurchases();
		IsGameOver = false;
		storage = null;
		pieceStack.Clear();
		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++)
				SetPiece(x, y, GameItem.CreateItem(GamePieces.ID.None));
		}
	}

	void NewGame()
	{
		GameState state = GameState.Instance;
		ClearGame();
		FillStartBoard();
		if (GamePlayStyle == PlayStyle.BoomTown) {
			state.boomTownTimeRemaining = BoomTownSeconds + (state.boomTownPerkExtraTime ? BoomTownExtraSeconds : 0f);
			state.boomTownCombo = 1f;
			for (int i = 0; state.boomTownPerkExtraCrystals && i < BoomTownExtraCrystals; i++)
				pieceStack.Add(GamePieces.ID.ITEM_CRYSTAL);
		}
		DealNextItem();
		SaveGame(false);
	}

	/// <summary>
	/// Ends the game: the pieces on the board pay their final_coins and the save is gone. With
	/// showTitle the game-over dialog opens with the final score.
	/// </summary>
	public void EndTheGame(bool showTitle)
	{
		if (IsGameOver)
			return;
		IsGameOver = true;
		ShowSelection(false);
		GameState state = GameState.Instance;
		int coins = 0;
		foreach (GameItem item in items)
			coins += PieceInt(item.Piece, "final_coins");
		state.Gold += coins;
		finalCoins = coins;
		GameAudio.PlaySoundFX(AudioMgr.ID.TT_CITY_COMPLETE);
		Debug.Log("Game over: score " + state.Score + ", final coins " + coins);
		SaveGame(true);
		SendVillagersHome();
		PhantasmBinding.TrackGameEnd(GamePlayStyle.ToString(), coins, state.Score, state.Round,
			GamePlayStyle == PlayStyle.BoomTown ? state.boomTownCombo.ToString() : null,
			IsBoardFull() ? "board_full" : "ended", state.SavedMultiplayerFlag == Multiplayer.Enabled);
		// A match's score goes to the tournament first; its dialog opens when the service is left.
		FuelSDKTripleTownIntegration.SubmitScoreThen(() => {
			if (showTitle && gameOverDialog) {
				gameOverShown = Instantiate(gameOverDialog);
				DialogBox dialog = gameOverShown.GetComponent<DialogBox>();
				dialog.CreateStandardDialog(Localize.Instance.GetText("GameOver"), Localize.Instance.FormatText("HUDScore", state.Score), null, true);
				dialog.button.GetComponent<ExitStore>().openDialog = chooseMap;
			}
		}, state.Score);
	}

	/// <summary>
	/// Continues an ended game with one of the player's relives, if there is one: the move that
	/// ended it is taken back, with the coins its end paid, and its dialog closes.
	/// </summary>
	public void ReAliveGame()
	{
		GameState state = GameState.Instance;
		// A Boom Town game whose time ran out has nothing to continue.
		if (!IsGameOver || state.aliveCount <= 0 || (GamePlayStyle == PlayStyle.BoomTown && state.boomTownTimeRemaining <= 0f))
			return;
		state.aliveCount--;
		state.Gold -= finalCoins;
		IsGameOver = false;
		ShowSelection(true);
		if (undo.CanUndo)
			undo.UndoGrid();
		if (gameOverShown)
			Destroy(gameOverShown);
		SaveGame(false);
	}

	public GameItem NextItem {
		get { return nextItem; }
		set { nextItem = value; }
	}

	public GameItem Storage {
		get { return storage; }
		set { storage = value; }
	}

	public int PieceStackCount {
		get { return pieceStack.Count; }
		set {
			while (pieceStack.Count > value)
				pieceStack.RemoveAt(pieceStack.Count - 1);
			while (pieceStack.Count < value)
				pieceStack.Add(GamePieces.ID.None);
		}
	}

	public GamePieces.ID GetPieceStackItem(int index)
	{
		return pieceStack[index];
	}

	public void SetPieceStackItem(int index, GamePieces.ID piece)
	{
		pieceStack[index] = piece;
	}

	// The selection and its shadows show while a game is played.
	void ShowSelection(bool shown)
	{
		if (selection) {
			selection.active = shown;
			selection.shadows.active = shown;
		}
	}

	/// <summary>A piece bought in the store, which the undo of the move takes back.</summary>
	public void RecordPurchase(GameItem item)
	{
		undo.PurchaseItem(item);
	}

	/// <summary>The given item comes into hand; the one in hand waits on the stack to come next.</summary>
	public void PushPieceAndReplaceNextItem(GameItem item)
	{
		if (nextItem != null)
			pieceStack.Add(nextItem.Piece);
		nextItem = item;
	}

	public int GetAmountOfPiecesMatched(GamePieces.ID piece)
	{
		int n;
		matched.TryGetValue(piece, out n);
		return n;
	}

	public int GetAmountOfPiecesPlaced(GamePieces.ID piece)
	{
		int n;
		placed.TryGetValue(piece, out n);
		return n;
	}

	// ---- undo ----

	public bool CanUndo {
		get { return undo.CanUndo && !IsGameOver; }
	}

	/// <summary>Takes back the last move.</summary>
	public void UndoMove()
	{
		if (CanUndo)
			undo.UndoGrid();
	}

	public GameItemGrid CloneItemGrid()
	{
		GameItemGrid clone = new GameItemGrid(items.Length);
		for (int i = 0; i < items.Length; i++)
			clone.items[i] = GameItem.CreateItem(items[i].RenderPiece);
		return clone;
	}

	/// <summary>The board and the snapshot trade their items.</summary>
	public void SwapItemGrid(GameItemGrid grid)
	{
		GameItem[] old = CloneItemGrid().items;
		for (int i = 0; i < items.Length; i++)
			SetPiece(i % width, i / width, grid.items[i]);
		grid.items = old;
	}

	// ---- villagers ----

	// The pieces people live in.
	static readonly GamePieces.ID[] Houses = {
		GamePieces.ID.ITEM_HUT, GamePieces.ID.ITEM_HUT2, GamePieces.ID.ITEM_HOUSE, GamePieces.ID.ITEM_HOUSE2,
		GamePieces.ID.ITEM_MANSION, GamePieces.ID.ITEM_MANSION2, GamePieces.ID.ITEM_CHURCH, GamePieces.ID.ITEM_CATHEDRAL,
		GamePieces.ID.ITEM_CASTLE, GamePieces.ID.ITEM_CASTLE2, GamePieces.ID.ITEM_FLOATINGCASTLE, GamePieces.ID.ITEM_FLOATINGCASTLE2,
		GamePieces.ID.ITEM_TRIPLECASTLE };
	static readonly GamePieces.ID[] Pets = { GamePieces.ID.ITEM_CAT, GamePieces.ID.ITEM_DOG, GamePieces.ID.ITEM_PIG, GamePieces.ID.ITEM_HORSE };

	/// <summary>
	/// A new house gets its villager, who leaves by himself when the house changes or goes; a hut,
	/// house or mansion also gets a pet of the animals the player has turned on.
	/// </summary>
	void SpawnVillagers(int x, int y, GamePieces.ID house)
	{
		if (!villager)
			return;
		Villagers resident = NewVillager();
		resident.SetupVillagers(house, x, y);
		List<GamePieces.ID> pets = new List<GamePieces.ID>(Array.FindAll(Pets, GameState.Instance.IsDecorationEnabled));
		if (pets.Count > 0 && Array.IndexOf(Houses, house) < 6)
			NewVillager().SetupAnimal(house, x, y, pets[GameState.RandRange(0, pets.Count - 1)], resident);
	}

	Villagers NewVillager()
	{
		GameObject made = Instantiate(villager);
		made.transform.parent = transform;
		return made.GetComponent<Villagers>();
	}

	// People out next to a bear run home.
	void ScareVillagers()
	{
		foreach (Villagers person in FindObjectsOfType<Villagers>()) {
			for (int y = Mathf.RoundToInt(person.current.y) - 1; y <= Mathf.RoundToInt(person.current.y) + 1; y++) {
				for (int x = Mathf.RoundToInt(person.current.x) - 1; x <= Mathf.RoundToInt(person.current.x) + 1; x++) {
					if (InGrid(x, y) && GetPiece(x, y).IsBear)
						person.VillagerScaredGoHome(GameState.RandRange(0f, 0.3f));
				}
			}
		}
	}

	// At the end of a game no one stays out talking.
	void SendVillagersHome()
	{
		Villagers[] people = FindObjectsOfType<Villagers>();
		if (people.Length > 0)
			people[0].VillagerIdleTalkers();
		foreach (Villagers person in people)
			person.VillagerGoHome(Villagers.Action.Walk, 1f);
	}

	// ---- tutorial ----

	Database tutorialScript;
	int tutorialStep = -1;
	// The step has begun: its delay is over and it takes its moves.
	bool tutorialStepBegun;
	bool tutorialForcePending;
	int tutorialFreeMoves;
	List<GameObject> tutorialMarks = new List<GameObject>();

	void StartTutorial()
	{
		tutorialScript = new Tutorial().DB;
		GameState.Instance.IsTutorialRequested = false;
		ClearGame();
		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++)
				SetPiece(x, y, GameItem.CreateItem(GamePieces.FindIDFromName(tutorialScript.GetStringValue("grid" + x + y))));
		}
		nextItem = GameItem.CreateItem(GamePieces.FindIDFromName(tutorialScript.GetStringValue("next")));
		IncrementTutorialWithWait();
	}

	Database TutorialStep {
		get { return tutorialScript.GetSubDB(tutorialStep); }
	}

	/// <summary>Goes on to the next step of the tutorial, which begins after its delay.</summary>
	public void IncrementTutorialWithWait()
	{
		tutorialStepBegun = false;
		foreach (GameObject mark in tutorialMarks)
			Destroy(mark);
		tutorialMarks.Clear();
		tutorialStep++;
		if (tutorialStep >= tutorialScript.GetNumSubDB()) {
			FinishTutorial();
			return;
		}
		// One step writes its delay as an int, the others as a float.
		Database step = TutorialStep;
		Invoke("BeginTutorialStep", step.GetFloatValue("delay", step.GetIntValue("delay", 0)));
	}

	void BeginTutorialStep()
	{
		Database step = TutorialStep;
		tutorialStepBegun = true;
		if (step.HasString("piece"))
			nextItem = GameItem.CreateItem(GamePieces.FindIDFromName(step.GetStringValue("piece")));
		tutorialForcePending = step.GetIntValue("forcex", -1) >= 0;
		tutorialFreeMoves = step.GetIntValue("freeplay", 0);
		foreach (string mark in new[] { "force", "highlight", "drop" }) {
			if (step.GetIntValue(mark + "x", -1) >= 0 && cellMarker)
				tutorialMarks.Add(Instantiate(cellMarker, GetGridPosWorld(step.GetIntValue(mark + "x", 0), step.GetIntValue(mark + "y", 0)), Quaternion.identity));
		}
		if (step.HasString("dialog"))
			ShowTutorialDialog(step);
		else if (!tutorialForcePending && tutorialFreeMoves == 0)
			IncrementTutorialWithWait();
	}

	// The step's dialog, above or below the middle as its type says.
	void ShowTutorialDialog(Database step)
	{
		string type = step.GetStringValue("dialog");
		GameObject dialogObject = Instantiate(UICreator.Instance.dialogPrefab);
		dialogObject.transform.position = new Vector3(0f, type.Contains("Up") ? 2.5f : type.Contains("Down") ? -2.5f : 0f, -6f);
		DialogBox dialog = dialogObject.GetComponent<DialogBox>();
		string image = step.GetStringValue("dialogimage");
		GamePieces.ID piece = GamePieces.FindIDFromName(image);
		Material picture = piece != GamePieces.ID.None ? GameState.Instance.ResolveMaterial(piece) : (Material)Resources.Load("Tutorial/" + image.ToLower(), typeof(Material));
		dialog.CreateStandardDialog(step.HasString("dialogtitle") ? step.GetLocalizedStringValue("dialogtitle") : null,
			step.GetLocalizedStringValue("dialogtext"), picture, true);
		if (type == "Store1")
			dialog.button.GetComponent<ExitStore>().openDialog = store;
		else if (!tutorialForcePending && tutorialFreeMoves == 0)
			dialog.button.GetComponent<PushButton>().OnButtonPress += IncrementTutorialWithWait;
	}

	bool TutorialAllows(int x, int y)
	{
		if (!tutorialStepBegun)
			return false;
		if (tutorialForcePending)
			return x == TutorialStep.GetIntValue("forcex", 0) && y == TutorialStep.GetIntValue("forcey", 0);
		return tutorialFreeMoves > 0;
	}

	void TutorialMoveMade()
	{
		if (tutorialForcePending)
			tutorialForcePending = false;
		else
			tutorialFreeMoves--;
		if (!tutorialForcePending && tutorialFreeMoves <= 0)
			IncrementTutorialWithWait();
	}

	void FinishTutorial()
	{
		runTutorial = false;
		GameState.IsTutorialDone = true;
		SaveGame(true);
		if (TutorialFinished != null)
			TutorialFinished();
		if (chooseMap)
			Instantiate(chooseMap);
	}

	// ---- save ----

	class SaveData
	{
		public int score, round, pointsLostToRobin;
		public double boomTownTime, boomTownCombo;
		public bool fewerBears, noBushes;
		public string next, storage;
		public string[] stack, cells;
	}

	/// <summary>Keeps the game in play under its style; a game over removes it.</summary>
	public void SaveGame(bool gameOver)
	{
		GameState state = GameState.Instance;
		if (gameOver) {
			state.DeleteSaveGame(GamePlayStyle, state.SavedMultiplayerFlag, state.IsIgniteEvent, state.IgniteEventId);
			return;
		}
		SaveData data = new SaveData();
		data.score = state.Score;
		data.round = state.Round;
		data.pointsLostToRobin = state.PointsLostToRobin;
		data.boomTownTime = state.boomTownTimeRemaining;
		data.boomTownCombo = state.boomTownCombo;
		data.fewerBears = state.boomTownPerkFewerBears;
		data.noBushes = state.boomTownPerkNoBushes;
		data.next = nextItem == null ? null : nextItem.RenderPiece.ToString();
		data.storage = storage == null ? null : storage.RenderPiece.ToString();
		data.stack = pieceStack.ConvertAll(p => p.ToString()).ToArray();
		data.cells = Array.ConvertAll(items, item => item.RenderPiece.ToString());
		state.StoreSaveGame(GamePlayStyle, state.SavedMultiplayerFlag, state.IsIgniteEvent, state.IgniteEventId, JsonMapper.ToJson(data));
	}

	void LoadGame(string save)
	{
		SaveData data = JsonMapper.ToObject<SaveData>(save);
		GameState state = GameState.Instance;
		state.Score = data.score;
		state.Round = data.round;
		state.PointsLostToRobin = data.pointsLostToRobin;
		state.boomTownTimeRemaining = (float)data.boomTownTime;
		state.boomTownCombo = (float)data.boomTownCombo;
		state.boomTownPerkFewerBears = data.fewerBears;
		state.boomTownPerkNoBushes = data.noBushes;
		for (int i = 0; i < items.Length; i++)
			SetPiece(i % width, i / width, GameItem.CreateItem(GamePieces.FindIDFromName(data.cells[i])));
		nextItem = data.next == null ? SpawnItem() : GameItem.CreateItem(GamePieces.FindIDFromName(data.next));
		storage = data.storage == null ? null : GameItem.CreateItem(GamePieces.FindIDFromName(data.storage));
		pieceStack = new List<GamePieces.ID>(Array.ConvertAll(data.stack, GamePieces.FindIDFromName));
	}

	/// <summary>The board as text: the stash, then a row a line, "." for an empty cell.</summary>
	public override string ToString()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++) {
				string cell = IsStash(x, y) ? "[" + (storage == null ? "" : Name(storage.Piece)) + "]" : Name(GetPiece(x, y).Piece);
				sb.Append(cell.PadRight(17));
			}
			sb.AppendLine();
		}
		return sb.ToString();
	}

	static string Name(GamePieces.ID piece)
	{
		return piece == GamePieces.ID.None ? "." : piece.ToString().Replace("ITEM_", "").ToLower();
	}
}
