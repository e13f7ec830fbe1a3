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
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		cameraObject.transform.position = new Vector3(0f, 0f, -10f);

		// The persistent services, loaded once through the start-up loader.
		PrefabLoader loader = new GameObject("PrefabLoader").AddComponent<PrefabLoader>();
		loader.prefabs = new[] {
			Details(Engine.Prefab("TweenController", go => go.AddComponent<TweenController>()), false),
			Details(Engine.Prefab("CUDLR", go => go.AddComponent<CUDLR.Server>()), true),
		};
	}

	static PrefabLoadDetails Details(GameObject prefab, bool developmentOnly)
	{
		PrefabLoadDetails details = PrefabLoadDetails.CreateDefaultPrefabLoadDetails();
		details.PrefabToLoad = prefab;
		details.IsDevelopmentOnly = developmentOnly;
		return details;
	}
}
