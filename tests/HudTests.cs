/*
 * Checks the GameBoard HUD after taps on GameTest boards: the eased score and its pop-ups, the
 * rank goal and rank pop-up, and the hint, recipe and help for the piece in hand. It also covers
 * the language switch and the pop-up queue's limit. Pop-ups are ScoreChing objects pooled by
 * ScoreList, so some tests follow one object as it is shown, fades and returns to the free list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The HUD as the GameBoard level holds it, after typed taps.
	public class HudTests : GameTest
	{
		[Fact]
		public void AfterAMergeTheScoreEasesToItsTotalAndEachPiecePopsUp()
		{
			StartBoard(Board, "grass", 0, "rock");
			Program.Tap(2, 2);
			Engine.RunFor(0.2f);
			Assert.Contains("ScoreText: 5\n", Program.Show());
			// 0.2 seconds after the tap, the shown score is still easing toward the 125 total.
			// Only a value strictly between 0 and 125 is required.
			Assert.InRange(int.Parse(TextOf("Score")), 1, 124);
			Engine.RunFor(1f);
			Assert.Contains("ScoreText: 20\n", Program.Show());
			Engine.RunFor(1f);
			Assert.Contains("ScoreText: 100\n", Program.Show());
			Engine.RunFor(1f);
			Assert.Contains("Score: 125\n", Program.Show());
		}

		[Fact]
		public void PassingARankGoalShowsTheRankAndReportsIt()
		{
			StartBoard(@"
				. . . . . .
				. mansion mansion . . .
				. . . . . .
				. . . . . .
				. . . . . .
				. . . . . .", "mansion");
			// The reported list is cleared so that only what this merge reports is checked.
			AndroidGoogleGameServices.reported.Clear();
			// A pop-up that is not square keeps its height when the pool gives it out again.
			ScoreList.Instance.scoreChing.transform.localScale = new Vector3(1f, 0.5f, 1f);
			Assert.Equal("Next goal: 20000", TextOf("RankGoal"));
			Program.Tap(3, 1);
			Engine.RunFor(3f);
			Assert.Contains("item_rank_field_outline 100", AndroidGoogleGameServices.reported);
			ScoreChing rank = Object.FindObjectsOfType<ScoreChing>().Single(c => c.name == "ScoreChing New rank: Camp!");
			Assert.Equal("New rank: Camp!", rank.scoreText.text);
			Assert.Equal(0.5f, rank.transform.localScale.y);
			Assert.Equal("Next goal: 50000", TextOf("RankGoal"));
			// The rank pop-up fades and goes back to the pool.
			Engine.RunFor(2f);
			Assert.False(rank.isActive);
			Assert.Contains(rank.gameObject, ScoreList.Instance.freeList);
		}

		[Fact]
		public void ThePieceInHandShowsItsHintAndItsHelpOrRecipe()
		{
			GameGrid grid = StartBoard(GameGrid.PlayStyle.AnimalKingdom, Board, "grass", 0, "robinbear");
			Assert.Equal("Match 3 to make a bush.", TextOf("Placement"));
			// A finger held on a cell shows what the piece in hand would make there.
			Press(2, 2);
			string[] shown = Object.FindObjectsOfType<TextMesh>().Where(t => t.transform.parent == grid.recipes.transform).Select(t => t.text).ToArray();
			Assert.Equal(new[] { "+", "+", "=" }, shown.Where(t => t != "").ToArray());
			// Releasing over the held cell places the grass. Two frames pass before the hint for
			// robinbear, the stack's next piece, is read.
			Input.SetMouse(Input.mousePosition, false);
			Engine.RunFrame();
			Engine.RunFrame();
			Assert.Equal("Steals 100 points per step!", TextOf("Placement"));
			Press(5, 5);
			Assert.Contains("Robin Bear steals 100 points with each step. Trap him fast!", HelpText());
			// The help goes with the piece wherever it stands in the row.
			grid.recipes.ShowRecipes(new[] { GamePieces.ID.None, GamePieces.ID.ITEM_LAKE });
			Assert.Contains("Lakes never merge. Place them with care.", HelpText());
		}

		/// <summary>
		/// Converts the cell's world position to screen coordinates and holds the pointer down for
		/// one frame without releasing it.
		/// </summary>
		static void Press(int x, int y)
		{
			Input.SetMouse(Camera.main.WorldToScreenPoint(GameGrid.Instance.GetGridPosWorld(x, y)), true);
			Engine.RunFrame();
		}

		static string[] HelpText()
		{
			// Collects the texts of every RecipeText(Clone), so a help text is found whatever slot
			// in the row it sits in.
			return Object.FindObjectsOfType<WrapText>().Where(w => w.name == "RecipeText(Clone)").Select(w => w.text).ToArray();
		}

		[Fact]
		public void SwitchingTheLanguageChangesTheTexts()
		{
			StartBoard(Board, "grass");
			int moves = GameState.Instance.MovesRemaining;
			Assert.Equal("Turns: " + moves, TextOf("Moves"));
			Localize.Instance.CurrentLanguage = "ru-RU";
			Engine.RunFrame();
			Assert.Equal("Ходы: " + moves, TextOf("Moves"));
			Assert.Equal("Следующая цель: 20000", TextOf("RankGoal"));
		}

		[Fact]
		public void AFullPopUpQueueDropsTheOldestShownEntryAndSkipsNone()
		{
			StartBoard(Board, "grass");
			var shown = new System.Collections.Generic.List<string>();
			// Runs 30 * 15 frames. The pool reuses objects for later entries, so each active
			// pop-up is recorded once by its text and instance id.
			for (int frame = 0; frame < 30 * 15; frame++) {
				// One entry of two is shown, then nine more fill the queue past its ten places.
				if (frame == 0 || frame == 2)
					for (int i = frame == 0 ? 1 : 3; i <= (frame == 0 ? 2 : 11); i++)
						ScoreList.Instance.AddToScoreList(GamePieces.ID.ITEM_GRASS, i, 1, 1, true, i * 10);
				Engine.RunFrame();
				foreach (ScoreChing ching in Object.FindObjectsOfType<ScoreChing>())
					if (ching.isActive && !shown.Contains(ching.scoreText.text + "@" + ching.GetInstanceID()))
						shown.Add(ching.scoreText.text + "@" + ching.GetInstanceID());
			}
			// Distinct keeps the first occurrence of each text, so every value from 1 to 11 must
			// be shown, in order, with none skipped.
			Assert.Equal(Enumerable.Range(1, 11).Select(i => i.ToString()), shown.Select(s => s.Split('@')[0]).Distinct());
			Assert.Equal("110", TextOf("Score"));
		}
	}
}
