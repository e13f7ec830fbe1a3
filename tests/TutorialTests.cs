/*
 * Plays the tutorial as a player would, guided by the same Tutorial database the game reads.
 * StepIndex reads GameGrid's private tutorialStep by reflection, and that index picks the current
 * step's sub-database. PlayToTheEnd loops until runTutorial turns false or 100 rounds pass,
 * closing dialogs, buying the store step's bush, tapping the forced cell and filling empty cells
 * in free-play steps. The tests cover a full run for a new player, a jump straight into a
 * free-play step, and starting or skipping the tutorial from the menu and the console.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The tutorial, played from a new player's first start.
	public class TutorialTests : GameTest
	{
		static bool Shown(string root)
		{
			return Engine.SceneObjects().Any(go => go.activeInHierarchy && go.transform.parent == null && go.name == root);
		}

		// Plays the rest of the script as its dialogs ask: closes each dialog, takes the forced cell,
		// makes free moves on empty cells and buys the bush the store step asks for.
		static void PlayToTheEnd()
		{
			Database script = new Tutorial().DB;
			// The 100-round bound lets a stuck step fail the assertions that follow instead of
			// looping forever.
			for (int round = 0; round < 100 && GameGrid.Instance.runTutorial; round++) {
				Engine.RunFor(3.5f);
				if (Program.Show().Contains("DialogButton")) {
					Program.Press("DialogButton");
					Engine.RunFor(1f);
				}
				string shown = Program.Show();
				if (shown.Contains("Bush/Buy")) {
					// The store step: the bush costs no more than the coins there are.
					Assert.Contains("Price: " + System.Math.Min(GameState.Instance.Gold, 150) + "\n", shown);
					Program.Press("Bush/Buy");
					continue;
				}
				// If the tutorial stopped earlier in this round, step 0 is used in place of the
				// current index.
				Database step = script.GetSubDB(GameGrid.Instance.runTutorial ? StepIndex() : 0);
				// A forcex of -1, the default, means the step has no forced cell.
				if (step.GetIntValue("forcex", -1) >= 0)
					Program.Tap(step.GetIntValue("forcex", 0), step.GetIntValue("forcey", 0));
				// Free-play taps scan cells 35 down to 1, as column i % 6 and row i / 6, and stop
				// once the step index leaves this step; cell 0 is never tapped.
				for (int i = 35; i > 0 && step.GetIntValue("freeplay", 0) > 0 && script.GetSubDB(StepIndex()) == step; i--) {
					if (Cell(GameGrid.Instance, i % 6, i / 6) == ".")
						Program.Tap(i % 6, i / 6);
				}
			}
		}

		static int StepIndex()
		{
			// The field is read by name, so renaming tutorialStep in GameGrid breaks these tests
			// only when they run.
			return (int)typeof(GameGrid).GetField("tutorialStep", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameGrid.Instance);
		}

		[Fact]
		public void ANewPlayerPlaysTheTutorialToItsEndAndThenPicksAMode()
		{
			Start(newPlayer: true);
			Engine.RunFor(1f);
			Assert.Equal(GameGrid.PlayStyle.Tutorial, GameGrid.Instance.GamePlayStyle);
			Assert.Equal("grass", Cell(GameGrid.Instance, 1, 0));
			Assert.Equal("Welcome!", TextOf("Title"));
			Program.Press("DialogButton");
			Engine.RunFor(1f);
			Assert.Equal("Tap the empty square to place your grass.", TextOf("Text"));
			Program.Press("DialogButton");
			Engine.RunFor(1f);
			// Only the forced cell takes the piece.
			Program.Tap(4, 3);
			Assert.Equal(".", Cell(GameGrid.Instance, 4, 3));
			Assert.NotNull(Engine.SceneObjects().FirstOrDefault(go => go.name == "CellMarker(Clone)"));
			Program.Tap(3, 2);
			Assert.Equal("grass", Cell(GameGrid.Instance, 3, 2));

			// 100 gold is under 150, so PlayToTheEnd expects the store step to show a price of
			// 100.
			GameState.Instance.Gold = 100;
			bool finished = false;
			GameGrid.Instance.TutorialFinished += () => finished = true;
			PlayToTheEnd();
			Assert.True(finished);
			Assert.True(GameState.IsTutorialDone);
			Engine.RunFor(1f);
			Assert.True(Shown("ChooseMap(Clone)"));
		}

		[Fact]
		public void FreePlayTakesAnyCellForItsCountOfMoves()
		{
			Start(newPlayer: true);
			// Straight to step12.1: eight free moves.
			GameGrid.Instance.CancelInvoke();
			// Setting the step to 11 and advancing once lands on index 12, the sub-database named
			// step12.1.
			typeof(GameGrid).GetField("tutorialStep", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(GameGrid.Instance, 11);
			GameGrid.Instance.IncrementTutorialWithWait();
			Engine.RunFor(1f);
			Assert.Equal("step12.1", new Tutorial().DB.GetSubDB(StepIndex()).DBName);
			Program.Press("DialogButton");
			Engine.RunFor(1f);
			int moves = 0;
			// Empty cells are tapped from 35 down while the step stays 12; exactly eight taps must
			// be taken before it moves on.
			for (int i = 35; i > 0 && StepIndex() == 12; i--) {
				if (Cell(GameGrid.Instance, i % 6, i / 6) == ".") {
					Program.Tap(i % 6, i / 6);
					moves++;
				}
			}
			Assert.Equal(8, moves);
		}

		[Fact]
		public void TheMenuReplaysTheTutorialAndTheConsoleSkipsIt()
		{
			StartBoard(Board, "grass");
			Program.Execute("key Menu");
			Engine.RunFor(1f);
			Program.Press("Tutorial");
			Engine.RunFrame();
			Assert.Equal(GameGrid.PlayStyle.Tutorial, GameGrid.Instance.GamePlayStyle);

			Engine.Reset();
			// A separate subfolder keeps this new player's save apart from the first half's data.
			Application.persistentDataPath = System.IO.Path.Combine(dataPath, "new player");
			Start(development: true, newPlayer: true);
			Assert.True(GameGrid.Instance.runTutorial);
			Program.Execute("skip tutorial");
			Engine.RunFrame();
			Assert.False(GameGrid.Instance.runTutorial);
			Assert.True(GameState.IsTutorialDone);
		}
	}
}
