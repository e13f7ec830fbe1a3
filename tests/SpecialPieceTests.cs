/*
 * Checks the special pieces' rules by starting boards from text, tapping cells and reading them
 * back. StartBoard takes rows of space-separated piece names with '.' for an empty cell, followed
 * by piece names and a number. Cell(grid, x, y) reads one cell by column and row, the same order
 * Program.Tap uses. Each test traces one or a few moves, then asserts cells, score, gold or the
 * next piece.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The rules of the special pieces, through typed taps on boards saved as the grid saves them.
	public class SpecialPieceTests : GameTest
	{
		[Fact]
		public void BearsWalkAndATrappedBearBecomesATombstoneThatMerges()
		{
			GameGrid grid = StartBoard(@"
				. . . . . .
				. . . . . .
				. bear . . . .
				. . . . . .
				. . . . . .
				. . . tombstone tombstone bear", "grass", 0, "grass");
			// (5,4) is the only free cell beside the corner bear at (5,5), so this tap traps it
			// next to the two tombstones at (3,5) and (4,5).
			Program.Tap(5, 4);
			// Its last free cell taken, the corner bear is a tombstone, and three make a church.
			Assert.Equal("church", Cell(grid, 5, 5));
			Assert.Equal(".", Cell(grid, 3, 5));
			Assert.Equal(5 + 1000, GameState.Instance.Score);
			// The free bear took one step.
			Assert.Equal(".", Cell(grid, 1, 2));
			// The walking bear started at (1,2) and must end on exactly one of its four edge
			// neighbours.
			Assert.Single(new[] { Cell(grid, 0, 2), Cell(grid, 2, 2), Cell(grid, 1, 1), Cell(grid, 1, 3) }, c => c == "bear");
		}

		[Fact]
		public void NinjasJumpAndTheRobinTakesPointsThatUndoGivesBack()
		{
			GameGrid grid = StartBoard(@"
				. . . . . .
				. . . . . .
				. . . . . .
				. . . ninja . .
				. . . . . .
				robinbear . . . . .", "grass", 0, "grass");
			GameState.Instance.Score = 1000;
			Program.Tap(3, 0);
			// The expected score keeps the robin's 100 apart from the move's 5, and
			// PointsLostToRobin records those same 100.
			Assert.Equal(1000 + 5 - 100, GameState.Instance.Score);
			Assert.Equal(100, GameState.Instance.PointsLostToRobin);
			Assert.Equal(".", Cell(grid, 0, 5));
			// The ninja's landing cell is not fixed here, so only the count of ninja cells over
			// all 36 cells is checked.
			Assert.Equal(1, Enumerable.Range(0, 36).Count(i => Cell(grid, i % 6, i / 6) == "ninja"));
			// UndoMove must restore the score, the robin tally and the robinbear at (0,5).
			grid.UndoMove();
			Assert.Equal(1000, GameState.Instance.Score);
			Assert.Equal(0, GameState.Instance.PointsLostToRobin);
			Assert.Equal("robinbear", Cell(grid, 0, 5));
		}

		[Fact]
		public void TheCrystalMakesTheBestMatchElseARock()
		{
			GameGrid grid = StartBoard(@"
				. . . . . .
				. . bush . . .
				. grass . grass . .
				. . bush . . .
				. . . . . .
				. . . . . .", "crystal", 0, "crystal");
			Program.Tap(2, 2);
			// Grass would make a bush; the bushes make a tree, the better match.
			Assert.Equal("tree", Cell(grid, 2, 2));
			// The grass at (1,2) is still there, which shows the grass match was not the one made.
			Assert.Equal("grass", Cell(grid, 1, 2));
			// (5,5) has no like neighbours for the crystal to match, so it is left as a rock.
			Program.Tap(5, 5);
			Assert.Equal("rock", Cell(grid, 5, 5));
		}

		[Fact]
		public void TheBombRemovesAPieceAndTurnsABearIntoATombstone()
		{
			GameGrid grid = StartBoard(@"
				. . . . . .
				. castle . . . .
				. . . . . .
				. . . . hut .
				. . . . . .
				rock . . . . bear", "bomb", 0, "bomb", "bomb", "bomb");
			// The bear is bombed first, before it walks away.
			Program.Tap(5, 5);
			Assert.Equal("tombstone", Cell(grid, 5, 5));
			// The hut at (4,3) and the castle at (1,1) are removed outright. The score after the
			// three bombs is asserted as 80000.
			Program.Tap(4, 3);
			Assert.Equal(".", Cell(grid, 4, 3));
			Program.Tap(1, 1);
			Assert.Equal(".", Cell(grid, 1, 1));
			Assert.Equal(80000, GameState.Instance.Score);
			// On an empty cell the bomb is left as a rock.
			Program.Tap(1, 5);
			Assert.Equal("rock", Cell(grid, 1, 5));
		}

		[Fact]
		public void ATouchedTreasurePaysItsCoinsAndLeaves()
		{
			GameGrid grid = StartBoard(@"
				. . . . . .
				. . . . . .
				. . treasure . . .
				. . . . . .
				. . . . largetreasure .
				. . . . . .", "grass");
			int gold = GameState.Instance.Gold, moves = GameState.Instance.MovesRemaining;
			// Tapping a treasure collects it instead of placing the piece: gold rises by 500 and
			// 1800, no move is spent and grass is still the next piece.
			Program.Tap(2, 2);
			Program.Tap(4, 4);
			Assert.Equal(gold + 500 + 1800, GameState.Instance.Gold);
			Assert.Equal(".", Cell(grid, 2, 2));
			Assert.Equal(moves, GameState.Instance.MovesRemaining);
			Assert.Equal(GamePieces.ID.ITEM_GRASS, grid.NextItem.Piece);
		}

		[Fact]
		public void EachPlayStyleStartsOnItsOwnTable()
		{
			Start();
			SelectMap.StartGameMode(GameGrid.PlayStyle.BoomTown, Multiplayer.Disabled);
			Engine.RunFrame();
			GameGrid grid = GameGrid.Instance;
			Assert.Equal(GameGrid.PlayStyle.BoomTown, grid.GamePlayStyle);
			string[] cells = Enumerable.Range(0, 36).Select(i => Cell(grid, i % 6, i / 6)).ToArray();
			Assert.Equal(5, cells.Count(c => c == "crate"));
			Assert.DoesNotContain("grass", cells);

			SelectMap.StartGameMode(GameGrid.PlayStyle.AnimalKingdom, Multiplayer.Disabled);
			Engine.RunFrame();
			// After the second start the cells are read from GameGrid.Instance again rather than
			// from grid.
			cells = Enumerable.Range(0, 36).Select(i => Cell(GameGrid.Instance, i % 6, i / 6)).ToArray();
			Assert.Contains("robinbear", cells);
			Assert.DoesNotContain("ninja", cells);
		}
	}
}
