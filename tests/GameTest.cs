using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time, each on a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Base of the tests that run the program: a fresh engine, saved data in a new folder, the release settings.</summary>
	public abstract class GameTest : IDisposable
	{
		// Grass each side of the centre cell and bushes above and below it.
		protected const string Board = @"
			. . . . . .
			. . bush . . .
			. grass . grass . .
			. . bush . . .
			. . . . . .
			. . . . . .";

		// Full but for the bottom right cell, where nothing merges.
		protected const string FullBoard = @"
			. rock hut rock hut rock
			hut rock hut rock hut rock
			rock hut rock hut rock hut
			hut rock hut rock hut rock
			rock hut rock hut rock hut
			hut rock hut rock hut .";

		protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

		protected GameTest()
		{
			Engine.Reset();
			Application.persistentDataPath = dataPath;
			BuildConfiguration.Instance = null;
			Localize.Instance.CurrentLanguage = Localize.DefaultLanguage;
			StoreManager.Instance.paysNextPurchase = false;
			SkyNet.paysNextPurchase = false;
			PropellerSDK.Reset();
			IgniteEvent.Reset();
		}

		/// <summary>The text shown by the active object of that name, null when there is none.</summary>
		protected static string TextOf(string name)
		{
			foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>())
				if (text.name == name)
					return text.text;
			return null;
		}

		/// <summary>
		/// Starts the program as the host does, for a player who has done the tutorial and seen the
		/// welcome-back news lately, unless newPlayer.
		/// </summary>
		protected void Start(bool development = false, bool newPlayer = false)
		{
			if (!newPlayer) {
				GameState.IsTutorialDone = true;
				PlayerPrefs.SetString("WelcomeBack_ShowExpiry", DateTime.Now.AddHours(18).ToString());
			}
			if (development)
				BuildConfiguration.Instance = BuildConfiguration.FromJson(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Development.json")));
			Program.Start();
		}

		/// <summary>
		/// Starts the program on a Tiny game saved as the grid saves one: rows of six cells ("." for
		/// empty, else the piece's name such as "grass"), the piece in hand, and the pieces to be
		/// dealt, the last one first.
		/// </summary>
		protected GameGrid StartBoard(string rows, string next, int round = 0, params string[] stack)
		{
			return StartBoard(GameGrid.PlayStyle.Tiny, rows, next, round, stack);
		}

		protected GameGrid StartBoard(GameGrid.PlayStyle style, string rows, string next, int round = 0, params string[] stack)
		{
			Start();
			GameState.Instance.SavedPlayStyle = style;
			string[] cells = rows.Split(new[] { ' ', '\t', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Equal(36, cells.Length);
			string save = LitJson.JsonMapper.ToJson(new {
				score = 0, round = round, pointsLostToRobin = 0, boomTownTime = 180.0, boomTownCombo = 1.0, next = Id(next), storage = (string)null,
				stack = Array.ConvertAll(stack, Id), cells = Array.ConvertAll(cells, Id) });
			GameState.Instance.StoreSaveGame(style, Multiplayer.Disabled, false, "", save);
			Application.LoadLevel("GameBoard");
			Engine.RunFrame();
			return GameGrid.Instance;
		}

		static string Id(string name)
		{
			return name == "." ? "None" : "ITEM_" + name.ToUpper();
		}

		protected static string Cell(GameGrid grid, int x, int y)
		{
			GamePieces.ID piece = grid.GetPiece(x, y).Piece;
			return piece == GamePieces.ID.None ? "." : piece.ToString().Substring(5).ToLower();
		}

		public void Dispose()
		{
			Engine.Reset();
			if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
		}
	}
}
