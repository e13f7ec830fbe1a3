// The start: registers the GameBoard level, loads it, then runs frames and reads typed lines from
// standard input or from the file given as an argument. See README.md for the lines.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		TextReader input = Console.In;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--settings")
				BuildConfiguration.Instance = BuildConfiguration.FromJson(File.ReadAllText(args[++i]));
			else if (args[i] == "--data")
				Application.persistentDataPath = args[++i];
			else
				input = new StreamReader(args[i]);
		}
		Start();
		string line;
		while (!Application.quitRequested && (line = input.ReadLine()) != null) {
			if (!Execute(line.Trim()))
				break;
		}
		return 0;
	}

	public static void Start()
	{
		Uri manifest = new Uri(BuildConfiguration.Instance.settings.abTestManifestUrl);
		if (manifest.Scheme == "http")
			ContentServer.Start(manifest.GetLeftPart(UriPartial.Authority) + "/");
		GameBoardLevel.Register();
		Application.LoadLevel(GameBoardLevel.Name);
		Engine.RunFrame();
	}

	/// <summary>Carries out one typed line; false on quit.</summary>
	public static bool Execute(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		// A console command may start with a host word ("show welcome back"): the host's lines are
		// those words alone or with their arguments.
		switch (words.Length == 1 || words[0] != "show" ? words[0] : "") {
		case "quit":
			return false;
		case "wait":
			Engine.RunFor(words.Length > 1 ? float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) : Engine.FrameTime);
			return true;
		case "tap":
			Tap(int.Parse(words[1]), int.Parse(words[2]));
			return true;
		case "press":
			Press(string.Join(" ", words.Skip(1)));
			return true;
		case "key":
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
			Engine.RunFrame();
			return true;
		case "type":
			if (!TouchScreenKeyboard.Type(line.Substring(line.IndexOf(' ') + 1)))
				Console.WriteLine("No keyboard open");
			Engine.RunFrame();
			return true;
		case "rotate":
			// The device turns between upright and on its side.
			Input.deviceOrientation = Input.deviceOrientation == DeviceOrientation.Portrait ? DeviceOrientation.LandscapeLeft : DeviceOrientation.Portrait;
			Engine.RunFrame();
			return true;
		case "gui":
			GUI.Click(line.Substring(line.IndexOf(' ') + 1));
			Engine.RunFrame();
			return true;
		case "show":
			Console.WriteLine(Show());
			return true;
		}
		if (CUDLR.Server.Instance != null) {
			string answer = CUDLR.Console.Run(line);
			if (answer != "")
				Console.WriteLine(answer);
		}
		else
			Console.WriteLine("Unknown line: " + line);
		Engine.RunFrame();
		return true;
	}

	/// <summary>Touches grid cell X,Y: the finger goes down on the cell's place on the screen, then up.</summary>
	public static void Tap(int x, int y)
	{
		Touch(GameGrid.Instance.GetGridPosWorld(x, y));
	}

	// The finger goes down on the world point's place on the screen for a frame, then up.
	static void Touch(Vector3 world)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(world);
		Input.SetMouse(screen, true);
		Engine.RunFrame();
		Input.SetMouse(screen, false);
		Engine.RunFrame();
	}

	/// <summary>Touches the visible button named NAME: the finger goes down on it, then up.</summary>
	public static void Press(string name)
	{
		PushButton button = VisibleButtons().FirstOrDefault(b => ButtonName(b) == name || b.name == name);
		if (button == null) {
			Console.WriteLine("No button " + name);
			return;
		}
		Touch(button.transform.position);
	}

	static PushButton[] VisibleButtons()
	{
		return UnityEngine.Object.FindObjectsOfType<PushButton>().Where(b => OnScreen(b.transform) && b.GetComponent<Renderer>().enabled).ToArray();
	}

	// A store item's buy button is known by its item: "Crystal/Buy".
	static string ButtonName(PushButton button)
	{
		// The tournament's map button is renamed to its style like the others.
		if (button is SelectMap map && map.bootIntoPropeller)
			return "Tournament";
		return button.name == "Buy" ? button.transform.parent.name + "/Buy" : button.name;
	}

	// On the screen; on a layer the main camera does not see, only inside a scroll area's window.
	static bool OnScreen(Transform shown)
	{
		Vector3 onScreen = Camera.main.WorldToViewportPoint(shown.position);
		Vector3 at = shown.position;
		return onScreen.x >= 0f && onScreen.x <= 1f && onScreen.y >= 0f && onScreen.y <= 1f
			&& ((Camera.main.cullingMask & (1 << shown.gameObject.layer)) != 0 || UnityEngine.Object.FindObjectsOfType<ScrollArea>().Any(area =>
				area.scissorBounds.min.x <= at.x && at.x <= area.scissorBounds.max.x && area.scissorBounds.min.y <= at.y && at.y <= area.scissorBounds.max.y));
	}

	/// <summary>What the screen shows: the level and its active objects, the board and the game's numbers.</summary>
	public static string Show()
	{
		var roots = Engine.SceneObjects().Where(go => go.activeInHierarchy && go.transform.parent == null);
		string shown = "Level " + Application.loadedLevelName + ": " + string.Join(", ", roots.Select(go => go.name)) + "\n";
		Camera camera = Camera.main;
		shown += "Screen " + Screen.width + "x" + Screen.height + ", camera size " + camera.orthographicSize + ", aspect " + camera.aspect.ToString("0.00") + "\n";
		var anchored = UnityEngine.Object.FindObjectsOfType<Anchor>().Select(a => a.name + " at " + a.transform.position.y.ToString("0.0"))
			.Concat(UnityEngine.Object.FindObjectsOfType<UIOrientationVisibility>().Select(o => o.name + (o.transform.position.z <= -1000f ? " shown" : " hidden")));
		if (anchored.Any())
			shown += "Layout: " + string.Join(", ", anchored) + "\n";
		if (GUI.drawn.Count > 0)
			shown += "GUI: " + string.Join(", ", GUI.drawn) + "\n";
		GameGrid grid = GameGrid.Instance;
		if (grid && grid.gameObject.activeInHierarchy) {
			GameState state = GameState.Instance;
			shown += grid.ToString();
			shown += "Next: " + (grid.NextItem == null ? "-" : grid.NextItem.Piece.ToString()) + "  Score: " + state.Score
				+ "  Moves: " + (state.HasUnlimitedMoves ? "unlimited" : state.MovesRemaining.ToString()) + "  Coins: " + state.Gold
				+ (grid.IsGameOver ? "  GAME OVER" : "") + "\n";
		}
		foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>()) {
			Renderer renderer = text.GetComponent<Renderer>();
			if (text.text != "" && (renderer == null || renderer.enabled) && OnScreen(text.transform))
				shown += text.name + ": " + text.text.Replace("\n", " / ") + "\n";
		}
		Villagers[] villagers = UnityEngine.Object.FindObjectsOfType<Villagers>();
		if (villagers.Length > 0)
			shown += "Villagers: " + string.Join(", ", villagers.Select(v => (v.IsAnimal ? v.animalType.ToString().Replace("ITEM_", "").ToLower() : "person")
				+ " of " + Mathf.RoundToInt(v.home.x) + "," + Mathf.RoundToInt(v.home.y) + " " + v.currentAction)) + "\n";
		PushButton[] buttons = VisibleButtons();
		if (buttons.Length > 0)
			shown += "Buttons: " + string.Join(", ", buttons.Select(ButtonName)) + "\n";
		return shown;
	}
}
