// The start's part of the engine: the GameBoard scene is data in the engine, so this builder makes
// the objects that scene holds and the prefabs its components instantiate, with the inspector
// fields the scripts expect.
using System.Linq;
using UnityEngine;
using VeldeNia.TripleTown;

public static class GameBoardLevel
{
	public const string Name = "GameBoard";

	/// <summary>Registers the level builder; Application.LoadLevel("GameBoard") then builds it.</summary>
	public static void Register()
	{
		// Build is only stored under this name here; none of the level's objects exist until the
		// engine loads the level by that name and calls it.
		Engine.RegisterLevel(Name, Build);
	}

	/// <summary>
	/// Builds the whole scene in one pass, and the order matters. Prefabs that other prefabs refer
	/// to are made first: the store and the help, leaderboards, languages, rate and tips dialogs
	/// come before the menu that lists them. The HUD's parts are made before they are sorted under
	/// HUDTop and HUDBottom. The locals lockedBack, watchVideo and weiboBack are set inside dialog
	/// builders and read only after the chooser is built, so those builders must have run by then.
	/// </summary>
	static void Build()
	{
		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.tag = "MainCamera";
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		// orthographicSize is half the visible height, so the portrait view spans y -5 to 5.
		// HUDTop and HUDBottom are placed at those same heights below, with the 6-unit board in
		// between.
		camera.orthographicSize = 5f;
		// The camera looks along +z from z -10, so a lower z is nearer to it. That is how dialogs
		// at z -5 or -6 come in front of the HUD at z -1 and the board at z 0.
		cameraObject.transform.position = new Vector3(0f, 0f, -10f);
		// The main camera sees every layer but the scroll areas' (8), which their own cameras show.
		camera.cullingMask = ~(1 << 8);
		cameraObject.AddComponent<InputDispatcher>();
		// Its size follows the screen's orientation: the whole board upright, a closer view turned.
		CameraOrtho ortho = cameraObject.AddComponent<CameraOrtho>();
		ortho.portraitHD = ortho.portraitSD = ortho.portraitHDAndroid = ortho.portraitSDAndroid = 5f;
		ortho.landscapeHD = ortho.landscapeSD = ortho.landscapeHDAndroid = ortho.landscapeSDAndroid = 4f;
		CameraAspect aspect = cameraObject.AddComponent<CameraAspect>();
		aspect.autoCalculate = false;
		// With autoCalculate off, the aspect is fixed rather than read from the screen. Portrait
		// uses 640/960, about 0.667: at size 5 the view is 10 units high and about 6.67 wide, just
		// wider than the 6-unit board. Landscape uses the inverse, 1.5.
		aspect.portraitHD = aspect.portraitSD = aspect.portraitHDAndroid = aspect.portraitSDAndroid = 640f / 960f;
		aspect.landscapeHD = aspect.landscapeSD = aspect.landscapeHDAndroid = aspect.landscapeSDAndroid = 960f / 640f;
		cameraObject.AddComponent<CameraSimpleControl>();
		AutoOrientViewport viewport = cameraObject.AddComponent<AutoOrientViewport>();
		// Both orientations draw to the full screen rect, from 0 to 1 on each axis.
		viewport.portraitHD = viewport.portraitIPhone = new Rect(0, 0, 1, 1);
		viewport.landscapeHD = viewport.landscapeIPhone = new Rect(0, 0, 1, 1);

		// The persistent services, loaded once through the start-up loader: the A/B tests before the
		// analytics that read them, Phantasm before Kontagent.
		// They load before the rest of the level is built, as a loader does from the scene before the
		// board, so they start first.
		Engine.Build(() => new GameObject("PrefabLoader").AddComponent<PrefabLoader>().prefabs = new[] {
			Details(Engine.Prefab("ABTest", go => go.AddComponent<ABTest>()), false),
			Details(Engine.Prefab("PhantasmBinding", go => go.AddComponent<PhantasmBinding>()), false),
			Details(Engine.Prefab("Kontagent", go => go.AddComponent<KontagentApi>().appVersion = BuildConfiguration.Instance.VersionString), false),
			Details(Engine.Prefab("Flurry", go => go.AddComponent<Flurry>()), false),
			Details(Engine.Prefab("BrandBoost", go => go.AddComponent<BrandBoost>()), false),
			Details(Engine.Prefab("Vungle", go => go.AddComponent<Vungle>()), false),
			Details(Engine.Prefab("UnityAds", go => {
				// These three fields are non-public, so they are set through Inspect. isTest is
				// true only when the build configuration is Debug.
				UnityAdsVideoProvider ads = go.AddComponent<UnityAdsVideoProvider>();
				Inspect(ads, "androidGameID", "UNITY_ADS_ANDROID_GAME_ID");
				Inspect(ads, "iOSGameID", "UNITY_ADS_IOS_GAME_ID");
				Inspect(ads, "isTest", BuildConfiguration.Instance.configuration == BuildConfiguration.Configuration.Debug);
			}), false),
			Details(Engine.Prefab("WelcomeBack", go => {
				// The welcome-back API and its binding are two components on the same prefab
				// object.
				go.AddComponent<WelcomeBackApi>();
				go.AddComponent<WelcomeBackBinding>();
			}), false),
			Details(Engine.Prefab("FuelSDK", go => Inspect(go.AddComponent<FuelSDKTripleTownIntegration>(), "m_propellerSDKPrefab",
				Engine.Prefab("PropellerSDK", sdk => sdk.AddComponent<PropellerSDK>()))), false),
			Details(Engine.Prefab("TweenController", go => go.AddComponent<TweenController>()), false),
			Details(Engine.Prefab("GameState", go => {
				// The highlights sheet is then parented under the GameState prefab's object. It
				// becomes part of that prefab's hierarchy instead of staying a separate root
				// object.
				go.AddComponent<GameState>().highlights = Highlights();
				go.GetComponent<GameState>().highlights.transform.parent = go.transform;
				// Quad is given on = bubble, so the quad's components go onto the SpeechBubble
				// prefab object itself, and its null name is never used. VillagerSpeechBubble is
				// then added to that same object.
				go.GetComponent<GameState>().villagerSpeechBubble = Engine.Prefab("SpeechBubble", bubble => Quad(null, null, Vector3.zero, bubble))
					.AddComponent<VillagerSpeechBubble>();
			}), false),
			Details(Engine.Prefab("AnimationController", go => go.AddComponent<AnimationController>().resources = AnimationResources()), false),
			Details(Engine.Prefab("Audio", go => go.AddComponent<AudioMgr>()), false),
			Details(Engine.Prefab("BearAnimations", go => go.AddComponent<BearAnimations>()), false),
			Details(Engine.Prefab("BearNinjaAnimations", go => go.AddComponent<BearNinjaAnimations>()), false),
			Details(Engine.Prefab("OrientationController", go => go.AddComponent<OrientationController>()), false),
			Details(Engine.Prefab("CUDLR", go => go.AddComponent<CUDLR.Server>()), true),
			Details(Engine.Prefab("DebugMenu", go => go.AddComponent<DebugMenu>()), true),
		});

		// The HUD: score, coins, rank progress, the piece in hand, recipes and score pop-ups.
		GameObject hud = new GameObject("HUD");
		// HUDController gets the score and combo texts below, and the grid is handed this
		// controller later.
		HUDController hudController = hud.AddComponent<HUDController>();
		// The hud root sits at the origin, so these positions are world positions for now. They
		// are re-expressed later, when the parts are sorted under HUDTop or HUDBottom. For
		// example, Score at world y 4.2 ends up at local y -0.8 under HUDTop at y 5.
		GameObject score = Text("Score", hud.transform, new Vector3(-1.5f, 4.2f, -1f));
		hudController.score = score.AddComponent<UIScoreText>();
		score.AddComponent<UITextBurstEffect>();
		Text("Coins", hud.transform, new Vector3(1.5f, 4.2f, -1f)).AddComponent<UICoinsText>();
		// Boom Town's countdown and combo, shown in that mode only.
		GameObject timeRemaining = Text("TimeRemaining", hud.transform, new Vector3(-2f, 3.6f, -1f));
		timeRemaining.AddComponent<UITimeRemaining>();
		GameObject combo = Text("Combo", hud.transform, new Vector3(2f, 3.3f, -1f));
		hudController.combo = combo.AddComponent<UICombo>();
		// Both Boom Town texts get the same burst effect and a visibility rule set to Show for
		// Boom Town.
		foreach (GameObject boomTownPart in new[] { timeRemaining, combo }) {
			boomTownPart.AddComponent<UITextBurstEffect>();
			boomTownPart.AddComponent<UIGameStateVisibility>().boomTown = UIGameStateVisibility.ShowState.Show;
		}

		// The bank quad sits at y 4.2, so the sort sends it to the top. Its gold and title texts
		// are its children, at local y 0 and -0.3.
		GameObject bankObject = Quad("Bank", hud.transform, new Vector3(2.5f, 4.2f, -1f));
		UIBank bank = bankObject.AddComponent<UIBank>();
		bank.gold = Text("BankGold", bankObject.transform, Vector3.zero).GetComponent<TextMesh>();
		bank.title = Text("BankTitle", bankObject.transform, Vector3.down * 0.3f).GetComponent<TextMesh>();
		StateDependsOnPropellerFairPlay fairPlay = bankObject.AddComponent<StateDependsOnPropellerFairPlay>();
		// During fair play the bank component is disabled and nothing is enabled. The enabled list
		// is an empty array, not null.
		Inspect(fairPlay, "m_enabledDuringFairPlay", new Component[0]);
		Inspect(fairPlay, "m_disabledDuringFairPlay", new Component[] { bank });

		// The tournament: its countdown while one runs, and the challenges waiting.
		GameObject tournament = new GameObject("Tournament");
		// The Tournament root stays at y 0, so the y sort sends it to HUDBottom. Its children are
		// moved to HUDTop separately, after that sort.
		tournament.transform.parent = hud.transform;
		StateDependsOnTournament duringTournament = tournament.AddComponent<StateDependsOnTournament>();
		TournamentCountdownLocalizer countdown = Text("Countdown", tournament.transform, new Vector3(0f, 4.6f, -1f)).AddComponent<TournamentCountdownLocalizer>();
		Inspect(countdown, "textID", "TournamentEndsIn");
		// The countdown behaviour is switched on during tournaments, and nothing is switched off
		// then.
		Inspect(duringTournament, "m_enabledDuringTournaments", new Component[] { countdown });
		Inspect(duringTournament, "m_disabledDuringTournaments", new Component[0]);
		GameObject challenges = Quad("ChallengeBadge", tournament.transform, new Vector3(2.8f, 3.6f, -1f));
		// The local z of -0.1 puts the challenge count just in front of its badge.
		Text("ChallengeCount", challenges.transform, new Vector3(0f, 0f, -0.1f)).AddComponent<OverrideLabelWithChallengeCount>();

		// The event being played: its mission's progress and time left, or its end.
		UIIgniteEvent igniteEvent = new GameObject("IgniteEvent").AddComponent<UIIgniteEvent>();
		igniteEvent.transform.parent = hud.transform;
		GameObject eventActive = new GameObject("EventActive");
		eventActive.transform.parent = igniteEvent.transform;
		// The active state is the EventActive holder with the bar, texts and icon. The end state
		// is the separate EventEnded text, a sibling outside that holder.
		Inspect(igniteEvent, "activeStateGO", eventActive);
		Inspect(igniteEvent, "endGameStateGO", Text("EventEnded", igniteEvent.transform, new Vector3(0f, -2.8f, -1f)));
		ProgressBarNineGridBox eventBar = Quad("EventBar", eventActive.transform, new Vector3(0f, -3f, -1f)).AddComponent<ProgressBarNineGridBox>();
		// The event bar's maxWidth is 3 units.
		eventBar.maxWidth = 3f;
		Inspect(igniteEvent, "progressBar", eventBar);
		// The progress text sits at z -1.1, 0.1 in front of the bar at z -1, at the same x and y,
		// so it is drawn over the bar.
		Inspect(igniteEvent, "progressText", Text("EventProgress", eventActive.transform, new Vector3(0f, -3f, -1.1f)).GetComponent<TextMesh>());
		Inspect(igniteEvent, "timeText", Text("EventTime", eventActive.transform, new Vector3(2f, -3f, -1f)).GetComponent<TextMesh>());
		Inspect(igniteEvent, "icon", Quad("EventIcon", eventActive.transform, new Vector3(-2f, -3f, -1f)).AddComponent<RemoteAtlas>());

		// The Rank root sits at the origin like Tournament. Its children are moved to HUDTop after
		// the y sort.
		UIScore rank = new GameObject("Rank").AddComponent<UIScore>();
		rank.transform.parent = hud.transform;
		rank.percentage = Text("RankPercent", rank.transform, new Vector3(0f, 3.6f, -1f)).GetComponent<TextMesh>();
		rank.rankName = Text("RankGoal", rank.transform, new Vector3(0f, 3.3f, -1f)).AddComponent<WrapText>();
		rank.image = Quad("RankImage", rank.transform, new Vector3(-2.5f, 3.5f, -1f));
		rank.progressBar = Quad("RankBar", rank.transform, new Vector3(0f, 3.9f, -1f)).AddComponent<ProgressBarNineGridBox>();
		// The rank bar gets an AnchorBox further down, which stretches it to half the screen's
		// width.
		rank.progressBar.maxWidth = 3f;

		// The next move, and its counterpart shown instead with unlimited turns.
		UICurrentMove move = CurrentMove(hud, false);
		// Two UICurrentMove objects are built, one for each value of unlimited, and each points at
		// the other. Their visibility rules are Show for the unlimited one and Hide for the other
		// when turns are unlimited.
		move.counterpart = CurrentMove(hud, true);
		move.counterpart.counterpart = move;

		Recipes recipes = new GameObject("Recipes").AddComponent<Recipes>();
		recipes.transform.parent = hud.transform;
		// This sets a world position, (-2, -3.3, -3). AutoOrient later keeps exactly this value as
		// the recipes' portrait place.
		recipes.transform.position = new Vector3(-2f, -3.3f, -3f);
		// The three recipe prefabs pass on = go, so each prefab object itself carries its quad or
		// text, with no child object.
		recipes.sprites = Engine.Prefab("RecipeSprite", go => Quad("Quad", null, Vector3.zero, go));
		recipes.symbol = Engine.Prefab("RecipeSymbol", go => Text("Text", null, Vector3.zero, go));
		recipes.text = Engine.Prefab("RecipeText", go => Text("Text", null, Vector3.zero, go).AddComponent<WrapText>());
		recipes.textYOffset = -0.5f;
		recipes.stepX = 0.6f;

		ScoreList scoreList = new GameObject("ScoreList").AddComponent<ScoreList>();
		scoreList.transform.parent = hud.transform;
		// Each ScoreChing prefab object carries its own quad. The Doubler child sits half a unit
		// to the right.
		scoreList.scoreChing = Engine.Prefab("ScoreChing", go => {
			Quad("Quad", null, Vector3.zero, go);
			ScoreChing ching = go.AddComponent<ScoreChing>();
			// Both alpha curves fall in a straight line from 1 at t 0 to 0 at t 1. For example, at
			// t 0.25 the alpha is 0.75.
			ching.scoreAlphaOverT = AnimationCurve.Linear(0f, 1f, 1f, 0f);
			ching.imageAlphaOverT = AnimationCurve.Linear(0f, 1f, 1f, 0f);
			ching.scoreText = Text("ScoreText", go.transform, Vector3.zero).GetComponent<TextMesh>();
			ching.doublerObject = Quad("Doubler", go.transform, Vector3.right * 0.5f);
			ching.doublerObject.AddComponent<IconAnimation>();
		});

		// The HUD's top and bottom hold to the screen's edges; the rank bar spans half the screen, and the
		// challenge badge sits at its end.
		Transform top = Place(new GameObject("HUDTop"), hud.transform, new Vector3(0f, 5f, -1f)).transform;
		Transform bottom = Place(new GameObject("HUDBottom"), hud.transform, new Vector3(0f, -5f, -1f)).transform;
		// ToArray snapshots hud's children, because reparenting changes that child list during the
		// loop. Only parts created before this point are sorted; the side panel, spinner and
		// darken screen are added later and stay directly under hud. The test is world y strictly
		// above 0: Score at 4.2 goes to the top and Recipes at -3.3 to the bottom. Roots at
		// exactly 0, such as Rank, Tournament, IgniteEvent, ScoreList and both CurrentMove
		// objects, go to the bottom. Setting Transform.parent keeps each world position.
		foreach (Transform part in hud.transform.Cast<Transform>().ToArray())
			if (part != top && part != bottom)
				part.parent = part.position.y > 0f ? top : bottom;
		// Rank's and Tournament's children are moved one by one, because their roots, at y 0, went
		// to HUDBottom. For example, RankBar at world y 3.9 becomes local y -1.1 under HUDTop. The
		// countdown and the challenge badge move the same way.
		foreach (Transform part in rank.transform.Cast<Transform>().Concat(tournament.transform.Cast<Transform>()).ToArray())
			part.parent = top;
		foreach (Transform edge in new[] { top, bottom }) {
			// Both holders are centred horizontally. HUDTop anchors to the top edge and HUDBottom
			// to the bottom edge.
			Anchor anchor = edge.gameObject.AddComponent<Anchor>();
			anchor.horizontal = Anchor.HAnchor.Center;
			anchor.vertical = edge == top ? Anchor.VAnchor.Top : Anchor.VAnchor.Bottom;
		}
		AnchorBox rankWidth = rank.progressBar.gameObject.AddComponent<AnchorBox>();
		rankWidth.stretchHorizontal = true;
		rankWidth.stretchHorizontalFactor = 0.5f;
		AnchorToBounds badge = challenges.AddComponent<AnchorToBounds>();
		// The badge follows the right side of the bar's renderer. Vertical anchoring is None, so
		// only the horizontal side follows the bar.
		badge.anchor = rank.progressBar.GetComponent<Renderer>();
		badge.horizontal = AnchorToBounds.HAnchor.Right;
		badge.vertical = AnchorToBounds.VAnchor.None;
		// Parts that change with the screen's orientation: the recipes move and shrink beside the
		// board, a side panel shows only turned.
		AutoOrient recipesPlace = recipes.gameObject.AddComponent<AutoOrient>();
		// Portrait keeps the recipes' current world position, (-2, -3.3, -3). Landscape moves them
		// to (-5, -1, -3), left of the board.
		recipesPlace.portraitPosition = recipesPlace.portraitPositioniPhone = recipes.transform.position;
		recipesPlace.landscapePosition = recipesPlace.landscapePositioniPhone = new Vector3(-5f, -1f, -3f);
		AutoScalar recipesSize = recipes.gameObject.AddComponent<AutoScalar>();
		recipesSize.enableAutoScalar = true;
		// Only landscape gets a scale, 0.8 on x and y; z stays at 1.
		recipesSize.landscapeHD = recipesSize.landscapeSD = new Vector3(0.8f, 0.8f, 1f);
		// The side panel at x 5 lies outside the portrait view, whose half-width is about 3.33. It
		// is hidden in both portrait HD and SD.
		UIOrientationVisibility sidePanel = Quad("SidePanel", hud.transform, new Vector3(5f, 0f, 0f)).AddComponent<UIOrientationVisibility>();
		sidePanel.showInPortraitHD = sidePanel.showInPortraitSD = false;

		// The spinner sits at z -5, in front of the HUD, and starts inactive.
		GameObject spinner = Quad("LoadingSpinner", hud.transform, new Vector3(0f, 0f, -5f));
		spinner.AddComponent<UILoadingSpinner>();
		spinner.AddComponent<AspectRatio>();
		spinner.SetActive(false);

		// The board: six by six cells of one unit, touched through its collider.
		GameObject gridObject = new GameObject("GameGrid");
		// The board's collider is 6 by 6 to match its cells, and only 0.1 deep.
		gridObject.AddComponent<BoxCollider>().size = new Vector3(6f, 6f, 0.1f);
		gridObject.AddComponent<GridGroundLayer>();
		gridObject.AddComponent<AnchorPlug>();
		GameGrid grid = gridObject.AddComponent<GameGrid>();
		grid.hudController = hudController;
		grid.recipes = recipes;
		// The selection sits at z -0.05, just in front of the board. Its shadows are offset 0.1
		// right and 0.1 down, and 0.01 behind the selection.
		grid.selection = Quad("Selection", gridObject.transform, new Vector3(0f, 0f, -0.05f)).AddComponent<GridSelection>();
		grid.selection.shadows = Quad("Shadows", grid.selection.transform, new Vector3(0.1f, -0.1f, 0.01f));
		// The villager prefab object itself carries the quad and Villagers, with no child object.
		grid.villager = Engine.Prefab("Villager", go => Quad(null, null, Vector3.zero, go).AddComponent<Villagers>());

		// Dialogs: the darkened board behind them, the standard dialog (also the game-over dialog),
		// and the in-game menu that the menu key opens, with its help and leaderboards dialogs.
		GameObject darken = Quad("DarkenScreen", hud.transform, new Vector3(0f, 0f, -4.5f));
		// The 20-by-20 collider reaches far past the 10-unit-high view. At z -4.5 it stands
		// between the camera and the board and HUD across the whole view.
		darken.AddComponent<BoxCollider>().size = new Vector3(20f, 20f, 0.1f);
		// It covers the whole screen, whatever its size, and fades.
		darken.AddComponent<NineGridBox>();
		darken.AddComponent<LoadingScreenImageScale>();
		darken.AddComponent<FadeInOut>();
		grid.darkenBackground = darken.AddComponent<DarkenScreen>();
		// The darken screen starts inactive. The grid keeps its DarkenScreen component to use it.
		darken.SetActive(false);

		// UICreator reuses this standard dialog prefab. The game-over dialog builds its own copy
		// through StandardDialog and adds its extras.
		GameObject standardDialog = Engine.Prefab("StandardDialog", go => StandardDialog(go));
		UICreator creator = new GameObject("UICreator").AddComponent<UICreator>();
		creator.dialogPrefab = standardDialog;
		creator.signInFailure = Engine.Prefab("SignInFailure", go => {
			Panel(go, -6f);
			Label(Text("Text", go.transform, new Vector3(0f, 1f, -0.1f)).transform, "SignInFailed");
			// The sign-in failure panel sits at z -6. Its OK button closes the dialog's root
			// object.
			Button<GameCenterFailure>("SignInFailureOK", go.transform, new Vector3(0f, -1.5f, -0.1f)).closeObject = go;
		});

		// The game-over dialog: the standard one, with the publisher edition's relive and share.
		ExitWeiboSelection weiboBack = null;
		grid.gameOverDialog = Engine.Prefab("GameOver", go => {
			StandardDialog(go);
			GameObject relive = Place(new GameObject("Relive"), go.transform, new Vector3(0f, -1.3f, -0.1f));
			relive.AddComponent<DeleteSelf>();
			// reliveNames and types are parallel arrays matched by index. The buttons sit at x -2,
			// 0 and 2 for i 0, 1 and 2, and each uses the Relive object as its store.
			string[] reliveNames = { "UseRelive", "BuyRelive", "BuyUnlimited" };
			BuyUnlimitOrReAlive.BuyType[] types = { BuyUnlimitOrReAlive.BuyType.Use, BuyUnlimitOrReAlive.BuyType.ReAlive, BuyUnlimitOrReAlive.BuyType.Unlimit };
			for (int i = 0; i < types.Length; i++) {
				BuyUnlimitOrReAlive buy = Button<BuyUnlimitOrReAlive>(reliveNames[i], relive.transform, new Vector3(-2f + 2f * i, 0f, -0.1f));
				buy.buyType = types[i];
				buy.store = relive;
			}
			GameObject weibo = Engine.Prefab("WeiboSelection", share => {
				// The share panel sits at z -6, nearer the camera than the game-over panel at the
				// default -5.
				Panel(share, -6f).AddComponent<SlideDialog>();
				weiboBack = Button<ExitWeiboSelection>("Back", share.transform, new Vector3(0f, -2.2f, -0.1f));
				weiboBack.closeDialog = share;
			});
			OpenHelpDialog openShare = Button<OpenHelpDialog>("Share", go.transform, new Vector3(2f, 2.6f, -0.1f));
			// The share offer slides away for the share dialog, which opens over the game-over dialog.
			openShare.closeObject = openShare.gameObject;
			openShare.gameObject.AddComponent<SlideDialog>();
			openShare.openObject = weibo;
		});

		GameObject help = Engine.Prefab("Help", go => {
			Panel(go).AddComponent<SlideDialog>();
			// The instructions wrap at a width of 5.
			Label(Text("Text", go.transform, new Vector3(0f, 1f, -0.1f)).transform, "TinyInstructions").gameObject.AddComponent<WrapText>().width = 5f;
			Button<ExitStore>("Back", go.transform, new Vector3(0f, -2.2f, -0.1f));
		});
		GameObject leaderboards = Engine.Prefab("LeaderboardsAchievements", go => {
			Panel(go).AddComponent<SlideDialog>();
			// The settings' platform keeps one of the two sign-in buttons, or neither.
			Button<GameCenterSignIn>("GameCenterSignIn", go.transform, new Vector3(0f, 1.5f, -0.1f));
			Inspect(Button<GoogleGameServicesSignIn>("GoogleSignIn", go.transform, new Vector3(0f, 0.5f, -0.1f)).gameObject.AddComponent<ShowsIconWhenDisabled>(),
				"m_disabledIcon", new Texture2D(2, 2) { name = "SignedIn" });
			Quad("AchievementIcons", go.transform, new Vector3(0f, -0.8f, -0.1f)).AddComponent<Achievements>();
			Button<ExitStore>("Back", go.transform, new Vector3(0f, -2.2f, -0.1f));
		});
		GameObject languages = Engine.Prefab("Languages", go => {
			Panel(go).AddComponent<SlideDialog>();
			// Each language code gets one button named after the code, with its language set to
			// that code. The row is y = 2 - i, giving 2, 1, 0, -1 and -2. Every button closes the
			// language dialog.
			string[] codes = { "en-US", "ru-RU", "nl-NL", "es-MX", "pt-BR" };
			for (int i = 0; i < codes.Length; i++) {
				SelectLanguage select = Button<SelectLanguage>(codes[i], go.transform, new Vector3(0f, 2f - i, -0.1f));
				select.language = codes[i];
				select.description = Text("Name", select.transform, new Vector3(0f, 0f, -0.1f)).GetComponent<TextMesh>();
				select.closeObject = go;
			}
		});
		GameObject rate = Engine.Prefab("Rate", go => {
			Panel(go).AddComponent<SlideDialog>();
			Label(Text("Title", go.transform, new Vector3(0f, 2f, -0.1f)).transform, "TipLoveTitle");
			RateTT rateNow = Button<RateTT>("RateNow", go.transform, new Vector3(0f, 0.5f, -0.1f));
			// Only RateNow sets doRateTT. Both buttons point at the dialog through dlg.
			rateNow.doRateTT = true;
			rateNow.dlg = go;
			Button<RateTT>("NoThanks", go.transform, new Vector3(0f, -1f, -0.1f)).dlg = go;
			PulsePosition arrow = Quad("Arrow", go.transform, Vector3.zero).AddComponent<PulsePosition>();
			// The arrow pulses 0.2 along x, between -1.5 and -1.3, at the RateNow button's height
			// of 0.5.
			arrow.start = new Vector3(-1.5f, 0.5f, -0.1f);
			arrow.end = new Vector3(-1.3f, 0.5f, -0.1f);
			arrow.orientationSpecific = false;
		});
		GameObject tips = Engine.Prefab("Tips", go => {
			Panel(go).AddComponent<SlideDialog>();
			TipsTricks panel = Button<TipsTricks>("TipPanel", go.transform, new Vector3(0f, 0.5f, -0.1f));
			panel.GetComponent<Renderer>().sharedMaterial = new Material { name = "Promotion" };
			// The tip panel gets a placeholder material named Promotion and one blank 2-by-2
			// texture.
			panel.textureList = new Texture[] { new Texture2D(2, 2) };
			panel.tipTitle = Text("TipTitle", panel.transform, new Vector3(0f, 2f, -0.1f)).GetComponent<TextMesh>();
			panel.tipText = Text("TipText", panel.transform, new Vector3(0f, 1.5f, -0.1f)).GetComponent<TextMesh>();
			panel.promotionTitle = Text("PromotionTitle", panel.transform, new Vector3(0f, -0.5f, -0.1f)).GetComponent<TextMesh>();
			panel.promotionText = Text("PromotionText", panel.transform, new Vector3(0f, -1f, -0.1f)).GetComponent<TextMesh>();
			Button<ExitStore>("Back", go.transform, new Vector3(0f, -2.5f, -0.1f));
		});
		// The store is built before the menu, because the menu's opens array refers to it. The
		// grid is also given the store.
		GameObject store = Store();
		grid.store = store;
		GameObject menu = Engine.Prefab("Menu", go => {
			Panel(go).AddComponent<SlideDialog>();
			string[] names = { "Store", "Help", "Leaderboards", "Tutorial", "Language", "Rate", "Tips", "MoreGames", "AboutUs" };
			// opens matches names by index. Its three nulls sit at Tutorial, MoreGames and
			// AboutUs, which take their own branches, so the generic branch always gets a dialog.
			GameObject[] opens = { store, help, leaderboards, null, languages, rate, tips, null, null };
			for (int i = 0; i < names.Length; i++) {
				// Buttons form two columns: even i at x -1.4, odd i at x 1.4. The row is i / 2
				// with integer division, stepping 0.95 down from y 2.4. For example, i 5 (Rate)
				// lands at (1.4, 0.5), and i 8 (AboutUs) at (-1.4, -1.4).
				Vector3 position = new Vector3(i % 2 == 0 ? -1.4f : 1.4f, 2.4f - 0.95f * (i / 2), -0.1f);
				if (names[i] == "Tutorial")
					Button<ReplayTutorial>(names[i], go.transform, position).gameObject.AddComponent<UIGameStateVisibility>().tutorialDone = UIGameStateVisibility.ShowState.Show;
				else if (names[i] == "MoreGames")
					Button<OpenMoreGame>(names[i], go.transform, position).closeGameObject = go;
				else if (names[i] == "AboutUs")
					Button<OpenAboutUs>(names[i], go.transform, position).closeObject = go;
				else {
					OpenHelpDialog open = Button<OpenHelpDialog>(names[i], go.transform, position);
					open.closeObject = go;
					open.openObject = opens[i];
				}
			}
			// Art the publisher edition does without.
			Quad("Promotion", go.transform, new Vector3(2.4f, -2.55f, -0.1f)).AddComponent<HideItSelf>();
			// The Close button's message name is CloseDialog.
			Inspect(Button<SendMessageToParentButton>("Close", go.transform, new Vector3(0f, -2.55f, -0.1f)), "m_messageName", "CloseDialog");
			// The menu key closes an open menu as the HUD's opens the next.
			go.AddComponent<OpenMenu>().closeObject = go;
		});
		// The HUD's OpenMenu holds the menu prefab.
		hud.AddComponent<OpenMenu>().menuObject = menu;

		// The map chooser: a button a play style, and the dialog of a locked one, whose button leads back.
		ExitStore lockedBack = null;
		WatchVideo watchVideo = null;
		GameObject locked = Engine.Prefab("LockedDialog", go => {
			Panel(go).AddComponent<SlideDialog>();
			Label(Text("Text", go.transform, new Vector3(0f, 1f, -0.1f)).transform, "MapSelectUnlock");
			lockedBack = Button<ExitStore>("Back", go.transform, new Vector3(0f, -2.2f, -0.1f));
			// A video opens the Boom Town trial now; without one the button leaves its place to Back.
			watchVideo = Button<WatchVideo>("WatchVideo", go.transform, new Vector3(0f, -1.2f, -0.1f));
			watchVideo.waitButton = lockedBack.gameObject;
			// watchVideo's closeDialog is the SlideDialog that Panel's result received just above.
			watchVideo.closeDialog = go.GetComponent<SlideDialog>();
		});
		// Boom Town's perks, bought for the game about to start.
		GameObject perks = Engine.Prefab("PerkDialog", go => {
			Panel(go).AddComponent<SlideDialog>();
			PerkToggleController controller = go.AddComponent<PerkToggleController>();
			// names and costs are parallel: ExtraTime 100, ExtraCrystals 200, FewerBears 150 and
			// NoBushes 50. The rows sit at y 2.2, 1.3, 0.4 and -0.5. Each cost text sits 1.8 to
			// the right of its toggle.
			string[] names = { "ExtraTime", "ExtraCrystals", "FewerBears", "NoBushes" };
			int[] costs = { 100, 200, 150, 50 };
			PerkToggleButton[] toggles = new PerkToggleButton[names.Length];
			for (int i = 0; i < names.Length; i++) {
				toggles[i] = Button<PerkToggleButton>(names[i], go.transform, new Vector3(-0.5f, 2.2f - 0.9f * i, -0.1f));
				toggles[i].cost = costs[i];
				toggles[i].controller = controller;
				Text("Cost", toggles[i].transform, new Vector3(1.8f, 0f, -0.1f)).AddComponent<UIPerkCostText>().perkToggleButton = toggles[i];
			}
			// The controller's fields are assigned by index, so they depend on the order of names
			// above.
			controller.extraTimeToggle = toggles[0];
			controller.extraCrystalsToggle = toggles[1];
			controller.fewerBearsToggle = toggles[2];
			controller.noBushesToggle = toggles[3];
			Text("PerkCoins", go.transform, new Vector3(0f, -1.5f, -0.1f)).AddComponent<UIPerkCoinsText>().perkToggleController = controller;
			Button<StartBoomTownButton>("Start", go.transform, new Vector3(0f, -2.4f, -0.1f)).controller = controller;
		});
		grid.chooseMap = Engine.Prefab("ChooseMap", go => {
			// The chooser's panel sits at z -2.5.
			SlideDialog chooser = Panel(go, -2.5f).AddComponent<SlideDialog>();
			GameGrid.PlayStyle[] styles = (GameGrid.PlayStyle[])System.Enum.GetValues(typeof(GameGrid.PlayStyle));
			for (int i = 0; i < styles.Length; i++) {
				// There is one SelectMap for each PlayStyle value, in enum order. They form two
				// columns at x ±1.5, with rows stepping 1.6 down from y 2. For example, the third
				// style (i 2) lands at (-1.5, 0.4).
				SelectMap select = Button<SelectMap>(styles[i].ToString(), go.transform, new Vector3(i % 2 == 0 ? -1.5f : 1.5f, 2f - 1.6f * (i / 2), -0.1f));
				select.style = styles[i];
				select.icon = Quad("Icon", select.transform, new Vector3(0f, 0.3f, -0.1f));
				select.icon.GetComponent<Renderer>().sharedMaterial = new Material { name = styles[i].ToString() };
				select.locked = new Material { name = "Locked" };
				// Each style's icon material takes the style's name. The description's textID is
				// the style's name followed by Instructions.
				select.description = Label(Text("Description", select.transform, new Vector3(0f, -0.4f, -0.1f)).transform, styles[i] + "Instructions");
				select.description.gameObject.AddComponent<WrapText>().width = 2.5f;
				select.closeDialog = chooser;
				select.openDialogLocked = locked;
				// Only Boom Town gets the perk dialog as openDialog and the trial-time label.
				// Every style opens the locked dialog when it is locked.
				if (styles[i] == GameGrid.PlayStyle.BoomTown) {
					select.openDialog = perks;
					GameObject trial = Label(Text("TrialTime", select.transform, new Vector3(0f, -0.7f, -0.1f)).transform, "MapSelectTrial").gameObject;
					trial.AddComponent<WrapText>().width = 2.5f;
					trial.AddComponent<SelectMapUnlockTime>();
				}
			}
			// The tournament's button, shown while one runs: the service's match plays Boom Town.
			SelectMap tournament = Button<SelectMap>("Tournament", go.transform, new Vector3(0f, -2.2f, -0.2f));
			tournament.style = GameGrid.PlayStyle.BoomTown;
			tournament.bootIntoPropeller = true;
			tournament.icon = Quad("Icon", tournament.transform, new Vector3(0f, 0.3f, -0.1f));
			tournament.icon.GetComponent<Renderer>().sharedMaterial = new Material { name = "Tournament" };
			tournament.locked = new Material { name = "Locked" };
			TournamentCountdownLocalizer ends = Text("TournamentEnds", tournament.transform, new Vector3(0f, -0.4f, -0.1f)).AddComponent<TournamentCountdownLocalizer>();
			Inspect(ends, "textID", "TournamentEndsIn");
			tournament.description = ends;
			tournament.closeDialog = chooser;
			tournament.openDialog = perks;
			tournament.openDialogLocked = locked;
			StateDependsOnTournament whileTournament = tournament.gameObject.AddComponent<StateDependsOnTournament>();
			// During tournaments, the SelectMap, its BoxCollider and ShownWhileEnabled are
			// enabled, and ShownWhileEnabled then shows the button's art. Nothing is disabled.
			Inspect(whileTournament, "m_enabledDuringTournaments", new Component[] { tournament, tournament.GetComponent<BoxCollider>(), tournament.gameObject.AddComponent<ShownWhileEnabled>() });
			Inspect(whileTournament, "m_disabledDuringTournaments", new Component[0]);
			GameObject unlimited = Text("UnlimitedTurns", go.transform, new Vector3(0f, -2.7f, -0.1f));
			Label(unlimited.transform, "MovesRemainingUnlimited");
			// The unlimited-turns label is visible when unlimited turns are unlocked.
			unlimited.AddComponent<UIUnlimitedTurns>().visibleWhenUnlimitedUnlocked = true;
		});
		// All three back routes, the locked dialog's Back, WatchVideo and the share dialog's Back,
		// return to the chooser.
		lockedBack.openDialog = grid.chooseMap;
		watchVideo.openDialog = grid.chooseMap;
		weiboBack.openDialog = grid.chooseMap;

		// The welcome-back news and the newsletter sign-up, which a start may open over the others.
		new GameObject("DialogStack").AddComponent<DialogStack>();
		grid.welcomeBack = Engine.Prefab("WelcomeBackDialog", go => {
			// The welcome-back panel sits at z -6. Its hint row is at y 1.3 and its banner at y
			// -0.9.
			WelcomeBackUI welcome = Panel(go, -6f).AddComponent<WelcomeBackUI>();
			welcome.hint = WelcomeItem<WelcomeBackUIHints>("Hint", go.transform, 1.3f);
			welcome.banner = WelcomeItem<WelcomeBackUIItem>("Banner", go.transform, -0.9f);
			welcome.hintMaterial = new Material { name = "Hint" };
			welcome.newsMaterial = new Material { name = "News" };
			Button<ExitStore>("Close", go.transform, new Vector3(0f, -2.6f, -0.1f));
		});
		grid.newsletter = Engine.Prefab("NewsletterDialog", go => {
			Panel(go, -6f).AddComponent<SlideDialog>();
			GameObject email = Text("EmailField", go.transform, new Vector3(0f, 0.5f, -0.1f));
			// The field starts with placeholder text. Its 4-by-0.8 collider covers a wider area
			// than the standard 2-by-0.8 button's.
			email.GetComponent<TextMesh>().text = "Your e-mail";
			email.AddComponent<BoxCollider>().size = new Vector3(4f, 0.8f, 0.1f);
			email.AddComponent<DelegateButton>();
			email.AddComponent<KeyboardInput>();
			// Submit is handed the field's TextMesh through its non-public m_emailField.
			Inspect(Button<NewsletterSignup>("Submit", go.transform, new Vector3(-1.2f, -1.5f, -0.1f)), "m_emailField", email.GetComponent<TextMesh>());
			Button<ExitStore>("Close", go.transform, new Vector3(1.2f, -1.5f, -0.1f));
		});

		// The tutorial's marks on the board.
		grid.cellMarker = Engine.Prefab("CellMarker", go => Quad(null, null, Vector3.zero, go));
		grid.tutorialDelay = 1f;
	}

	// The store: three tabs over a scroll area of items for coins, paid items and coin packs.
	static GameObject Store()
	{
		// Each store item gets eight counter materials, named Counter0 to Counter7.
		GameObject featureItem = Engine.Prefab("StoreItem", go => {
			StoreItem item = go.AddComponent<StoreItem>();
			item.title = Text("Title", go.transform, new Vector3(1.3f, -0.2f, -0.1f)).AddComponent<WrapText>();
			item.title.width = 2f;
			item.price = Text("Price", go.transform, new Vector3(1.7f, -0.9f, -0.1f)).AddComponent<WrapText>();
			item.image = Quad("Image", go.transform, new Vector3(0.4f, -0.6f, -0.1f));
			item.coinImage = Quad("CoinImage", go.transform, new Vector3(1.1f, -0.9f, -0.1f));
			item.counterObject = Quad("Counter", go.transform, new Vector3(2.4f, -0.3f, -0.1f));
			item.counters = new Material[8];
			for (int i = 0; i < item.counters.Length; i++)
				item.counters[i] = new Material { name = "Counter" + i };
			// The Buy quad sits at z 0, behind the item's texts at -0.1. Its 2.6-by-1.1 collider
			// spans most of the item.
			item.buttonObj = Quad("Buy", go.transform, new Vector3(1.3f, -0.6f, 0f)).AddComponent<BuyItem>();
			item.buttonObj.gameObject.AddComponent<BoxCollider>().size = new Vector3(2.6f, 1.1f, 0.1f);
		});
		GameObject coinsItem = Engine.Prefab("CoinPack", go => {
			BuyCoins coins = Button<BuyCoins>("Button", go.transform, new Vector3(1.3f, -0.6f, 0f));
			coins.coinObject = Quad("CoinImage", coins.transform, new Vector3(-0.8f, 0f, -0.1f));
			coins.border = Quad("Border", coins.transform, Vector3.zero);
			coins.textHowMany = Text("HowMany", coins.transform, new Vector3(0.3f, 0.2f, -0.1f)).AddComponent<WrapText>();
			coins.textCost = Text("Cost", coins.transform, new Vector3(0.3f, -0.2f, -0.1f)).GetComponent<TextMesh>();
			coins.goldMaterial = new Material { name = "Gold" };
			coins.normalMaterial = new Material { name = "Normal" };
		});
		// The scroll camera prefab uses orthographic size 5. The scroll area receives it as the
		// camera for its virtual window.
		GameObject virtualCamera = Engine.Prefab("ScrollCamera", go => {
			go.AddComponent<Camera>().orthographicSize = 5f;
			go.AddComponent<CameraScissor>();
		});
		return Engine.Prefab("Store", go => {
			Panel(go).AddComponent<SlideDialog>();
			Store store = go.AddComponent<Store>();
			store.featureItem = featureItem;
			store.coinsItem = coinsItem;
			store.spaceX = 2.8f;
			store.spaceY = 1.2f;
			// GetFields with no flags returns public fields only. Each public Material field of
			// Store gets its own placeholder, named after the field.
			foreach (var field in typeof(Store).GetFields())
				if (field.FieldType == typeof(Material))
					field.SetValue(store, new Material { name = field.Name });
			GameObject[] tabs = new GameObject[3];
			GameObject[] tabTexts = new GameObject[3];
			// (int)tab indexes arrays of three, so TabType's values must run 0, 1 and 2. The tab
			// buttons sit at x -2 + 2i, giving -2, 0 and 2.
			foreach (Store.TabType tab in System.Enum.GetValues(typeof(Store.TabType))) {
				int i = (int)tab;
				Store_Featured tabButton = Button<Store_Featured>(tab + "Tab", go.transform, new Vector3(-2f + 2f * i, 2.5f, -0.1f));
				tabButton.store = store;
				tabButton.tab = tab;
				tabs[i] = tabButton.gameObject;
				tabTexts[i] = Quad(tab + "Text", tabButton.transform, new Vector3(0f, 0f, -0.1f));
				Quad("Badge", tabButton.transform, new Vector3(0.8f, 0.3f, -0.1f));
			}
			// These assignments assume TabType's order is featured, decorative, coins.
			store.featuredTab = tabs[0];
			store.decorativeTab = tabs[1];
			store.coinsTab = tabs[2];
			store.featureTabText = tabTexts[0];
			store.decorativeTabText = tabTexts[1];
			store.coinsTabText = tabTexts[2];

			GameObject area = new GameObject("ScrollArea");
			Place(area, go.transform, new Vector3(0f, -0.2f, -0.1f));
			// The scroll area's collider is 5.6 by 4.2.
			area.AddComponent<BoxCollider>().size = new Vector3(5.6f, 4.2f, 0.1f);
			store.scrollArea = area.AddComponent<ScrollArea>();
			store.scrollArea.virtualWindow = true;
			store.scrollArea.virtualWinCamPrefab = virtualCamera;
			// The item separation of 1.2 equals the store's spaceY. It is non-public, so it is set
			// through Inspect.
			Inspect(area.AddComponent<ScrollAreaConstructor>(), "m_itemVerticalSeperation", 1.2f);
			// The scroll bar sits at x 2.9, just past the right edge of the 5.6-wide scroll area,
			// whose half-width is 2.8.
			Quad("ScrollBar", go.transform, new Vector3(2.9f, 0f, -0.1f)).AddComponent<ScrollBar>().scrollArea = store.scrollArea;
			Inspect(Quad("MoreBelow", go.transform, new Vector3(0f, -2.4f, -0.1f)).AddComponent<HideIfNoScrolling>(), "m_scrollArea", store.scrollArea);

			store.decorativeDescription = Quad("DecorativeDescription", go.transform, new Vector3(0f, 1.8f, -0.1f));
			store.animalsDescription = Quad("AnimalsDescription", go.transform, new Vector3(0f, 0f, -0.1f));
			store.doublerDescription = Quad("DoublerDescription", go.transform, new Vector3(0f, 0f, -0.1f));
			// The unavailable notice sits at z -0.2, in front of the store's other parts at -0.1.
			store.unavailable = Quad("Unavailable", go.transform, new Vector3(0f, 0f, -0.2f));
			store.unavailable.AddComponent<StoreUnavailable>();
			Quad("Restore", go.transform, new Vector3(-2.4f, -2.7f, -0.1f)).AddComponent<UIRestoreVisible>();
			store.exitButton = Button<ExitStore>("Exit", go.transform, new Vector3(2f, -2.7f, -0.1f));
		});
	}

	// The standard dialog's parts: a title, a text, an image and its button.
	static DialogBox StandardDialog(GameObject go)
	{
		// The DialogBox sits on the dialog's root, next to Panel's collider.
		DialogBox dialog = Panel(go).AddComponent<DialogBox>();
		dialog.title = Text("Title", go.transform, new Vector3(0f, 2f, -0.1f)).AddComponent<WrapText>();
		dialog.text = Text("Text", go.transform, new Vector3(0f, 0.5f, -0.1f)).AddComponent<WrapText>();
		dialog.text.width = 5f;
		dialog.image = Quad("Image", go.transform, new Vector3(0f, -0.4f, -0.1f)).GetComponent<Renderer>();
		dialog.button = Button<ExitStore>("DialogButton", go.transform, new Vector3(0f, -2.4f, -0.1f)).gameObject;
		// The button quad has no TextMesh, so Label adds a Label child for the Continue text.
		dialog.buttonText = Label(dialog.button.transform, "MapSelectContinue");
		return dialog;
	}

	// The piece in hand, where it goes and the turns left, or unlimited turns; the piece moves to the board's side when turned.
	static UICurrentMove CurrentMove(GameObject hud, bool unlimited)
	{
		// Both move roots sit at hud's local origin, so the y sort sends them to HUDBottom.
		UICurrentMove move = Place(new GameObject(unlimited ? "CurrentMoveUnlimited" : "CurrentMove"), hud.transform, Vector3.zero).AddComponent<UICurrentMove>();
		move.unlimited = unlimited;
		move.gameObject.AddComponent<UIGameStateVisibility>().unlimitedTurns = unlimited ? UIGameStateVisibility.ShowState.Show : UIGameStateVisibility.ShowState.Hide;
		move.placementText = Text("Placement", move.transform, new Vector3(0f, -3.6f, -1f)).AddComponent<WrapText>();
		move.placementText.width = 5f;
		move.movesRemainingText = Text("Moves", move.transform, new Vector3(0f, -4.2f, -1f)).AddComponent<WrapText>();
		move.image = Quad("NextPiece", move.transform, new Vector3(-2.5f, -4f, -1f));
		AutoPosition nextPlace = move.image.AddComponent<AutoPosition>();
		nextPlace.gridRelative = true;
		nextPlace.portraitHD = nextPlace.portraitSD = new Vector3(-2.5f, 7f, 0f);
		// Relative to the grid, the next piece sits at (-2.5, 7) in portrait and at (7, 0) in
		// landscape.
		nextPlace.landscapeHD = nextPlace.landscapeSD = new Vector3(7f, 0f, 0f);
		return move;
	}

	// One view of the welcome-back dialog: a picture, a title, a text and the button to its link.
	static T WelcomeItem<T>(string name, Transform parent, float y) where T : WelcomeBackUIItem
	{
		// Child names are built from name. For example, Hint gives HintImage, HintTitle, HintText
		// and HintLink.
		T item = Place(new GameObject(name), parent, new Vector3(0f, y, -0.1f)).AddComponent<T>();
		item.imageMesh = Quad(name + "Image", item.transform, new Vector3(-2f, 0f, -0.1f));
		item.imageMesh.GetComponent<Renderer>().sharedMaterial = new Material { name = name + "Image" };
		item.titleMesh = Text(name + "Title", item.transform, new Vector3(0.5f, 0.6f, -0.1f)).GetComponent<TextMesh>();
		item.textMesh = Text(name + "Text", item.transform, new Vector3(0.5f, 0f, -0.1f)).AddComponent<WrapText>();
		item.textMesh.width = 4f;
		// Button<DelegateButton> already returns that component, so GetComponent fetches the same
		// DelegateButton.
		item.button = Button<DelegateButton>(name + "Link", item.transform, new Vector3(0.5f, -0.6f, -0.1f)).GetComponent<DelegateButton>();
		return item;
	}

	// A dialog's root: a panel in front of the HUD whose collider takes the touches around its buttons.
	// While it is open Boom Town's countdown waits.
	static GameObject Panel(GameObject dialog, float z = -5f)
	{
		dialog.AddComponent<PauseGame>();
		// Quad is given on = dialog, so the renderer and the 6-by-6 collider go onto the dialog's
		// root, placed at z. Children at local z -0.1 sit nearer the camera than that collider, so
		// the buttons lie in front of it.
		Quad(null, null, new Vector3(0f, 0f, z), dialog).AddComponent<BoxCollider>().size = new Vector3(6f, 6f, 0.1f);
		return dialog;
	}

	/// <summary>
	/// Every button is a quad with a 2-by-0.8 collider. It returns the added PushButton subclass so
	/// callers can set its fields.
	/// </summary>
	static T Button<T>(string name, Transform parent, Vector3 position) where T : PushButton
	{
		GameObject button = Quad(name, parent, position);
		button.AddComponent<BoxCollider>().size = new Vector3(2f, 0.8f, 0.1f);
		return button.AddComponent<T>();
	}

	// A localized text on a new child of parent, or on parent itself when it already has a TextMesh.
	static LocalizeText Label(Transform parent, string textID)
	{
		// The TextMesh check uses Unity's Object-to-bool conversion. Called on a Text object, the
		// label goes on it directly; called on a button quad, it adds a Label child 0.1 nearer the
		// camera.
		GameObject text = parent.GetComponent<TextMesh>() ? parent.gameObject : Text("Label", parent, new Vector3(0f, 0f, -0.1f));
		LocalizeText label = text.AddComponent<LocalizeText>();
		Inspect(label, "textID", textID);
		return label;
	}

	// Sets a field that the scripts keep private and the engine's inspector sets.
	static void Inspect(object target, string field, object value)
	{
		// This walks from the object's runtime type up through its base types until one declares
		// the field as a non-public instance field. DeclaredOnly is used because a base class's
		// private field is not returned by GetField on a derived type. The value must be
		// assignable to the field's type, or SetValue throws. Public fields are not found this
		// way.
		System.Type type = target.GetType();
		while (type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly) == null)
			type = type.BaseType;
		type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
	}

	static GameObject Text(string name, Transform parent, Vector3 position, GameObject on = null)
	{
		// When on is given, that object receives the components and name is not used.
		GameObject text = Place(on ?? new GameObject(name), parent, position);
		text.AddComponent<MeshRenderer>();
		text.AddComponent<TextMesh>();
		return text;
	}

	// A flat quad that shows a material or a sprite.
	static GameObject Quad(string name, Transform parent, Vector3 position, GameObject on = null)
	{
		// When on is given, that object receives the components and name is not used.
		GameObject quad = Place(on ?? new GameObject(name), parent, position);
		quad.AddComponent<MeshFilter>();
		quad.AddComponent<MeshRenderer>();
		return quad;
	}

	static GameObject Place(GameObject go, Transform parent, Vector3 position)
	{
		// With a null parent, the object's parent is left as it is.
		if (parent != null)
			go.transform.parent = parent;
		// localPosition is set after parenting, so the position is relative to the new parent. For
		// a new root object, that is world space.
		go.transform.localPosition = position;
		return go;
	}

	// The villagers' animations: people on 8x16 frames and pets on 8x8 ones, each family drawn with
	// the first one's material (src/Resources/Animations holds the blank art).
	static AnimationController.Resource[] AnimationResources()
	{
		// There is one Resource for each ID value, indexed by (int)id. This requires the ID values
		// to run from zero without gaps. Every slot is filled, so none is null.
		var resources = new AnimationController.Resource[System.Enum.GetValues(typeof(AnimationController.ID)).Length];
		for (int i = 0; i < resources.Length; i++)
			resources[i] = new AnimationController.Resource();
		// These six IDs take Man as their parent. The next four take Cat.
		foreach (AnimationController.ID id in new[] { AnimationController.ID.Woman, AnimationController.ID.MansionMan, AnimationController.ID.MansionWoman,
				AnimationController.ID.Priest, AnimationController.ID.King, AnimationController.ID.Queen })
			resources[(int)id].parentID = AnimationController.ID.Man;
		foreach (AnimationController.ID id in new[] { AnimationController.ID.Dog, AnimationController.ID.Horse, AnimationController.ID.HorseArmour, AnimationController.ID.Pig })
			resources[(int)id].parentID = AnimationController.ID.Cat;
		// Only the two parents, Man and Cat, get frame sizes.
		resources[(int)AnimationController.ID.Man].frameWidth = 8;
		resources[(int)AnimationController.ID.Man].frameHeight = 16;
		resources[(int)AnimationController.ID.Cat].frameWidth = 8;
		resources[(int)AnimationController.ID.Cat].frameHeight = 8;
		return resources;
	}

	// Blank art: one highlight image a piece, named as its table, and the speech bubble's.
	static SpriteSheet Highlights()
	{
		SpriteSheet sheet = new GameObject("Highlights").AddComponent<SpriteSheet>();
		sheet.material = new Material { name = "Highlights" };
		// The names are every GamePieces.ID name plus ui_alert_small, and each is lowercased. For
		// example, a name AbC becomes abc.
		var names = System.Enum.GetNames(typeof(GamePieces.ID)).Concat(new[] { "ui_alert_small" }).ToArray();
		sheet.spriteImages = new SpriteSheetImage[names.Length];
		for (int i = 0; i < names.Length; i++)
			sheet.spriteImages[i] = new SpriteSheetImage { name = names[i].ToLower(), rect = new Rect(0, 0, 64, 64), uvs = new Rect(0, 0, 1, 1) };
		return sheet;
	}

	static PrefabLoadDetails Details(GameObject prefab, bool developmentOnly)
	{
		// The prefab is wrapped in default load details. The development-only flag is true only
		// for the CUDLR and DebugMenu entries.
		PrefabLoadDetails details = PrefabLoadDetails.CreateDefaultPrefabLoadDetails();
		details.PrefabToLoad = prefab;
		details.IsDevelopmentOnly = developmentOnly;
		return details;
	}
}

/// <summary>Shows the object's pictures and texts while it is enabled, for the level's parts that a behaviour's state shows.</summary>
public class ShownWhileEnabled : MonoBehaviour
{
	/// <summary>
	/// Awake runs even when the behaviour starts disabled, and OnDisable does not run then. Awake
	/// therefore hides the object at start in that case, and afterwards enabling or disabling the
	/// behaviour shows or hides it.
	/// </summary>
	void Awake() { Utils.SetObjectVisible(gameObject, enabled); }
	void OnEnable() { Utils.SetObjectVisible(gameObject, true); }
	void OnDisable() { Utils.SetObjectVisible(gameObject, false); }
}
