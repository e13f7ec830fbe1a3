// The start's part of the engine: the GameBoard scene is data in the engine, so this builder makes
// the objects that scene holds and the prefabs its components instantiate, with the inspector
// fields the scripts expect.
using UnityEngine;

public static class GameBoardLevel
{
	public const string Name = "GameBoard";

	/// <summary>Registers the level builder; Application.LoadLevel("GameBoard") then builds it.</summary>
	public static void Register()
	{
		Engine.RegisterLevel(Name, Build);
	}

	static void Build()
	{
		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.tag = "MainCamera";
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5f;
		cameraObject.transform.position = new Vector3(0f, 0f, -10f);
		cameraObject.AddComponent<InputDispatcher>();

		// The persistent services, loaded once through the start-up loader.
		PrefabLoader loader = new GameObject("PrefabLoader").AddComponent<PrefabLoader>();
		loader.prefabs = new[] {
			Details(Engine.Prefab("TweenController", go => go.AddComponent<TweenController>()), false),
			Details(Engine.Prefab("GameState", go => go.AddComponent<GameState>()), false),
			Details(Engine.Prefab("Audio", go => go.AddComponent<AudioMgr>()), false),
			Details(Engine.Prefab("BearAnimations", go => go.AddComponent<BearAnimations>()), false),
			Details(Engine.Prefab("BearNinjaAnimations", go => go.AddComponent<BearNinjaAnimations>()), false),
			Details(Engine.Prefab("CUDLR", go => go.AddComponent<CUDLR.Server>()), true),
		};

		// The HUD; its score eases to the game's score.
		GameObject hud = new GameObject("HUD");
		HUDController hudController = hud.AddComponent<HUDController>();
		GameObject score = Text("Score", hud.transform, new Vector3(-1.5f, 4.2f, -1f));
		hudController.score = score.AddComponent<UIScoreText>();
		score.AddComponent<UITextBurstEffect>();

		// The board: six by six cells of one unit, touched through its collider.
		GameObject gridObject = new GameObject("GameGrid");
		gridObject.AddComponent<BoxCollider>().size = new Vector3(6f, 6f, 0.1f);
		gridObject.AddComponent<GridGroundLayer>();
		GameGrid grid = gridObject.AddComponent<GameGrid>();
		grid.hudController = hudController;
	}

	static GameObject Text(string name, Transform parent, Vector3 position)
	{
		GameObject text = new GameObject(name);
		text.transform.parent = parent;
		text.transform.localPosition = position;
		text.AddComponent<MeshRenderer>();
		text.AddComponent<TextMesh>();
		return text;
	}

	static PrefabLoadDetails Details(GameObject prefab, bool developmentOnly)
	{
		PrefabLoadDetails details = PrefabLoadDetails.CreateDefaultPrefabLoadDetails();
		details.PrefabToLoad = prefab;
		details.IsDevelopmentOnly = developmentOnly;
		return details;
	}
}
