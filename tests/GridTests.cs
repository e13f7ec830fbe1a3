/*
 * Plays Tiny games on boards written as GameTest's six-by-six text, tapping cells as the host does
 * and reading back cells, score, moves and dealt pieces. The tests cover chained merges, taps that
 * place nothing, the four-piece floating castle, the stash at (0, 0) and undo. They also cover a
 * restart that reloads the saved game, the coins paid when a full board ends, and pieces dealt
 * only from their start round.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	// A game played through the start and typed taps, on boards saved as the grid saves them.
	public class GridTests : GameTest
	{
		[Fact]
		public void APlacedPieceMergesUpTheChainAndTheNextIsDealt()
		{
			// The stack holds one rock, so once the grass is placed the next piece in hand is that
			// rock.
			GameGrid grid = StartBoard(Board, "grass", 0, "rock");
			int moves = GameState.Instance.MovesRemaining;
			Program.Tap(2, 2);
			// Three grass make a bush on the placed cell, which meets the two bushes: a tree.
			Assert.Equal("tree", Cell(grid, 2, 2));
			Assert.Equal(".", Cell(grid, 1, 2));
			Assert.Equal(".", Cell(grid, 2, 1));
			// The score is the sum of the three steps, 5 + 20 + 100 = 125, the same total the
			// restart test reads back.
			Assert.Equal(5 + 20 + 100, GameState.Instance.Score);
			Assert.Equal(moves - 1, GameState.Instance.MovesRemaining);
			Assert.Equal(GamePieces.ID.ITEM_ROCK, grid.NextItem.Piece);
			Assert.Equal(3, grid.GetAmountOfPiecesMatched(GamePieces.ID.ITEM_BUSH));
		}

		[Fact]
		public void TwoLikePiecesDoNotMergeAndAFullCellTakesNothing()
		{
			GameGrid grid = StartBoard(Board, "bush", 0, "rock");
			Program.Tap(1, 1);
			Assert.Equal("bush", Cell(grid, 1, 1));
			Assert.Equal(20, GameState.Instance.Score);
			// Cell (2, 1) already holds a bush, so this tap leaves the score at 20 and the rock
			// still in hand.
			Program.Tap(2, 1);
			Assert.Equal(GamePieces.ID.ITEM_ROCK, grid.NextItem.Piece);
			Assert.Equal(20, GameState.Instance.Score);
		}

		[Fact]
		public void TheFloatingCastleNeedsFourAndBuildsTheTripleCastle()
		{
			GameGrid grid = StartBoard(@"
				. . . . . .
				. floatingcastle floatingcastle . . .
				. . . . . .
				. . floatingcastle . . .
				. . . . . .
				. . . . . .", "floatingcastle", 0, "grass", "floatingcastle");
			// Three floating castles from (1, 1) to (3, 1) do not merge. The stack, dealt last
			// entry first, then gives a floating castle again, and placing it at (2, 2) joins all
			// four into a triple castle on the placed cell.
			Program.Tap(3, 1);
			Assert.Equal("floatingcastle", Cell(grid, 3, 1));
			Program.Tap(2, 2);
			Assert.Equal("triplecastle", Cell(grid, 2, 2));
			Assert.Equal(".", Cell(grid, 1, 1));
		}

		[Fact]
		public void TheStashKeepsAPieceAndSwapsItBack()
		{
			GameGrid grid = StartBoard(Board, "grass", 0, "tree", "hut");
			// The first tap on (0, 0) moves the grass in hand into the stash and deals the hut,
			// the stack's last entry. The second tap swaps the two pieces. Neither tap places a
			// piece or leaves a move to undo.
			Program.Tap(0, 0);
			Assert.Equal(GamePieces.ID.ITEM_GRASS, grid.Storage.Piece);
			Assert.Equal(GamePieces.ID.ITEM_HUT, grid.NextItem.Piece);
			Program.Tap(0, 0);
			Assert.Equal(GamePieces.ID.ITEM_HUT, grid.Storage.Piece);
			Assert.Equal(GamePieces.ID.ITEM_GRASS, grid.NextItem.Piece);
			Assert.False(grid.CanUndo);
			Assert.Equal(".", Cell(grid, 0, 0));
		}

		[Fact]
		public void UndoTakesBackTheLastMove()
		{
			GameGrid grid = StartBoard(Board, "grass", 0, "rock");
			int moves = GameState.Instance.MovesRemaining;
			Program.Tap(2, 2);
			Assert.True(grid.CanUndo);
			grid.UndoMove();
			Assert.Equal(".", Cell(grid, 2, 2));
			Assert.Equal("grass", Cell(grid, 1, 2));
			Assert.Equal("bush", Cell(grid, 2, 3));
			Assert.Equal(0, GameState.Instance.Score);
			Assert.Equal(GamePieces.ID.ITEM_GRASS, grid.NextItem.Piece);
			Assert.False(grid.CanUndo);
			// The piece dealt after the move comes next again.
			Program.Tap(5, 5);
			Assert.Equal(GamePieces.ID.ITEM_ROCK, grid.NextItem.Piece);
			Assert.Equal(moves - 2, GameState.Instance.MovesRemaining);
		}

		[Fact]
		public void TheGameIsStillThereAfterAStartAgain()
		{
			GameGrid grid = StartBoard(Board, "grass", 0, "rock");
			Program.Tap(2, 2);
			Program.Tap(0, 0);
			Engine.Reset();
			Application.persistentDataPath = dataPath;
			Start();
			grid = GameGrid.Instance;
			Assert.Equal("tree", Cell(grid, 2, 2));
			// The score of 125 is the tree chain from the first tap. The round is 1 after two
			// taps, so the stash tap did not count as a round.
			Assert.Equal(125, GameState.Instance.Score);
			Assert.Equal(GamePieces.ID.ITEM_ROCK, grid.Storage.Piece);
			Assert.Equal(1, GameState.Instance.Round);
		}

		[Fact]
		public void AFullBoardEndsTheGameWithItsFinalCoins()
		{
			GameGrid grid = StartBoard(@"
				. rock hut rock hut rock
				hut rock hut rock hut rock
				rock hut rock hut rock hut
				hut rock hut rock hut rock
				rock hut rock hut rock mansion
				castle rock hut rock hut .", "grass");
			int gold = GameState.Instance.Gold;
			Program.Tap(5, 5);
			Assert.True(grid.IsGameOver);
			// Ending the game on this board adds 100 and 200 coins to the gold held before the
			// tap. After game over, the stash tap stores nothing.
			Assert.Equal(gold + 100 + 200, GameState.Instance.Gold);
			Program.Tap(0, 0);
			Assert.Null(grid.Storage);
			// The mode picked next deals a new game.
			SelectMap.StartGameMode(GameGrid.PlayStyle.Tiny, Multiplayer.Disabled);
			Engine.RunFrame();
			Assert.False(GameGrid.Instance.IsGameOver);
			Assert.Equal(0, GameState.Instance.Score);
		}

		[Fact]
		public void PiecesAreDealtOnlyFromTheirStartRound()
		{
			const string empty = ". . . . . .\n. . . . . .\n. . . . . .\n. . . . . .\n. . . . . .\n. . . . . .";
			var early = new HashSet<GamePieces.ID>();
			GameGrid grid = StartBoard(empty, "rock");
			// Nine taps from round 0 fill cells (1, 2) through (3, 3); for example, i = 7 gives
			// (1, 3). Each piece dealt after a tap is collected.
			for (int i = 1; i < 10; i++) {
				Program.Tap(i % 6, i / 6 + 2);
				early.Add(grid.NextItem.Piece);
			}
			Assert.DoesNotContain(GamePieces.ID.ITEM_CRYSTAL, early);
			Assert.DoesNotContain(GamePieces.ID.ITEM_BEAR, early);
			Assert.DoesNotContain(GamePieces.ID.ITEM_HUT, early);
			var late = new HashSet<GamePieces.ID>();
			// Every 30 draws, a fresh board starts at round 200, so empty cells never run out.
			// Each draw taps the first empty cell from index 1 on, skipping the stash at (0, 0).
			// The loop stops once a bear is dealt and gives up after 300 draws.
			for (int draws = 0; draws < 300 && !late.Contains(GamePieces.ID.ITEM_BEAR); draws++) {
				if (draws % 30 == 0)
					grid = StartBoard(empty, "rock", 200);
				int cell = Enumerable.Range(1, 35).First(i => Cell(grid, i % 6, i / 6) == ".");
				Program.Tap(cell % 6, cell / 6);
				late.Add(grid.NextItem.Piece);
			}
			Assert.Contains(GamePieces.ID.ITEM_BEAR, late);
		}
	}
}
