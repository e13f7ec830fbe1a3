/*
 * Plays the map chooser and the menu's dialogs through the GameTest harness, reading button labels
 * and whether a dialog's root object is active. The tests cover a first start into Tiny with its
 * instructions, the store lock on Lakes, and the Boom Town trial and the wait it leaves. They also
 * cover the tutorial's instructions, the language, rate and tip dialogs, a Kindle Fire model, and
 * the game-over button leading back to the chooser.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The map chooser and the menu's language, rate and tips dialogs, pressed as the host presses them.
	public class ChooserTests : GameTest
	{
		/// <summary>
		/// Reads the Description text under the chooser button named for the mode. Single throws
		/// when there is no such text or more than one, so a missing or doubled button fails the
		/// test.
		/// </summary>
		static string Label(string style)
		{
			return UnityEngine.Object.FindObjectsOfType<TextMesh>().Single(t => t.name == "Description" && t.transform.parent.name == style).text;
		}

		/// <summary>
		/// True only for an active root object of that name. A destroyed or deactivated dialog, or
		/// a child object with the same name, does not count.
		/// </summary>
		static bool Shown(string root)
		{
			return Engine.SceneObjects().Any(go => go.activeInHierarchy && go.transform.parent == null && go.name == root);
		}

		[Fact]
		public void AFirstStartOpensTheChooserAndTinyStartsAGame()
		{
			Start();
			Engine.RunFor(1f);
			Assert.Equal("Turns left: 500", Label("Tiny"));
			Assert.Equal("Unlock in the store", Label("Lakes"));
			Assert.Equal("Free trial", Label("BoomTown"));
			Assert.DoesNotContain("Tournament", Program.Show());
			// Nothing is dealt under the chooser, so Tiny is a first play and shows its instructions.
			Program.Press("Tiny");
			Engine.RunFor(1f);
			Assert.StartsWith("Match 3 or more like", TextOf("Text"));
			Program.Press("DialogButton");
			Engine.RunFrame();
			Assert.False(Shown("ChooseMap(Clone)"));
			Assert.Equal(GameGrid.PlayStyle.Tiny, GameGrid.Instance.GamePlayStyle);
			Assert.True(GameState.IsTutorialDone);
		}

		[Fact]
		public void LockedModesWaitForUnlimitedTurnsAndBoomTownForItsTrial()
		{
			Start();
			Engine.RunFor(1f);
			Program.Press("Lakes");
			Engine.RunFor(1f);
			Assert.True(Shown("ChooseMap(Clone)"));
			Assert.Equal(GameGrid.PlayStyle.Tiny, GameGrid.Instance.GamePlayStyle);

			// Unlimited turns change the Lakes label from the store prompt to the mode's own
			// description. The label is read straight after setting the property, with no press or
			// frame in between, and the flag is cleared before the trial part.
			GameState.Instance.HasUnlimitedMoves = true;
			Assert.Equal("Lakes never merge.\nPlan around them!", Label("Lakes"));
			GameState.Instance.HasUnlimitedMoves = false;

			// A trial game played to its end starts the wait for the next one, and a restart keeps it.
			StartBoomTownButton.StartBoomTown(Multiplayer.Disabled, false, "");
			Engine.RunFrame();
			Assert.Equal(GameGrid.PlayStyle.BoomTown, GameGrid.Instance.GamePlayStyle);
			// A tenth of a second left on the clock lets one second of frames run it out and end
			// the trial game.
			GameState.Instance.boomTownTimeRemaining = 0.1f;
			Engine.RunFor(1f);
			Assert.True(GameGrid.Instance.IsGameOver);
			// Reset clears the engine but not the data folder. Pointing the data path back at the
			// same folder and starting again therefore plays a restart on the saved state.
			Engine.Reset();
			Application.persistentDataPath = dataPath;
			Start();
			Engine.RunFor(1f);
			Assert.Equal("Unlock Boom Town", Label("BoomTown"));
			// Right after the trial ends, the wait reads as just under 24 hours.
			Assert.StartsWith("Free trial in 23:59:", TextOf("TrialTime"));
			Program.Press("BoomTown");
			Engine.RunFor(1f);
			Assert.True(Shown("LockedDialog(Clone)"));
			Assert.False(Shown("ChooseMap(Clone)"));

			// Once the unlock time has come (here brought by a watched video) the trial is open again.
			GameState.Instance.UnlockBoomTownTrial();
			Program.Press("Back");
			Engine.RunFor(1f);
			Assert.Equal("Free trial", Label("BoomTown"));
		}

		[Fact]
		public void AFirstPlayShowsTheInstructionsWhoseButtonStartsTheMode()
		{
			Start();
			Engine.RunFor(1f);
			Program.Press("Tutorial");
			Engine.RunFor(1f);
			Assert.Equal("Learn to build your town, step by step.", TextOf("Text"));
			Assert.Equal("Let's go!", TextOf("Label"));
			Assert.False(GameState.Instance.IsTutorialRequested);
			Program.Press("DialogButton");
			Engine.RunFrame();
			Assert.True(GameGrid.Instance.runTutorial);
			Assert.False(Shown("StandardDialog(Clone)"));
		}

		[Fact]
		public void TheMenuSwitchesTheLanguageRatesTheGameAndShowsTheNextTip()
		{
			StartBoard(Board, "grass");
			Program.Execute("key Menu");
			Engine.RunFor(1f);
			Program.Press("Language");
			Engine.RunFor(1f);
			Assert.Contains("Name: Nederlands\n", Program.Show());
			Program.Press("nl-NL");
			Engine.RunFor(1f);
			Assert.StartsWith("Beurten: ", TextOf("Moves"));

			Program.Execute("key Menu");
			Engine.RunFor(1f);
			Program.Press("Rate");
			Engine.RunFor(1f);
			Program.Press("RateNow");
			Assert.True(GameState.Instance.HasRatedGame);
			Assert.Equal("market://details?id=com.veldenia.tripletown", Application.openedUrls.Single());
			Engine.RunFor(1f);
			Assert.False(Shown("Rate(Clone)"));

			Program.Execute("key Menu");
			Engine.RunFor(1f);
			Program.Press("Tips");
			Engine.RunFor(1f);
			Assert.Equal("Tip", TextOf("TipTitle"));
			// On this test's fresh data folder, opening the tips dialog leaves the stored tip key
			// at 1.
			Assert.Equal(1, PlayerPrefs.GetInt("tip"));
			Program.Press("TipPanel");
			Assert.Equal("market://details?id=com.SteamBirds", Application.openedUrls.Last());
		}

		[Fact]
		public void OnAKindleFireTheTipsPanelHasNoPromotionToOpen()
		{
			// The device model is static state, so the finally block restores the previous value
			// even when an assertion fails.
			string model = SystemInfo.deviceModel;
			SystemInfo.deviceModel = "Amazon KFTT";
			try {
				StartBoard(Board, "grass");
				Program.Execute("key Menu");
				Engine.RunFor(1f);
				Program.Press("Tips");
				Engine.RunFor(1f);
				// Only lines logged after this count are checked, so earlier start-up logging
				// cannot fail the test.
				int logged = Debug.lines.Count;
				Program.Press("TipPanel");
				Assert.Empty(Application.openedUrls);
				Assert.DoesNotContain(Debug.lines.Skip(logged), line => line.StartsWith("Exception: "));
			} finally {
				SystemInfo.deviceModel = model;
			}
		}

		[Fact]
		public void TheGameOverButtonOpensTheChooser()
		{
			StartBoard(FullBoard, "grass");
			Program.Tap(5, 5);
			Engine.RunFor(1f);
			Program.Press("DialogButton");
			Engine.RunFor(1f);
			Assert.True(Shown("ChooseMap(Clone)"));
		}
	}
}
