/*
 * Drives Boom Town games through the GameTest harness. Each test starts the program or a saved
 * board, advances the engine clock with RunFor or RunFrame, and presses or taps as the host would.
 * It then reads HUD texts and GameState fields. The tests go from the perk dialog's coin count to
 * a started timed game, stop the countdown under the menu overlay, and check the combo that a
 * merge raises.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// Boom Town: the perk dialog, the countdown and its pause, the combo.
	public class BoomTownTests : GameTest
	{
		[Fact]
		public void ThePerksBoughtInTheDialogStartATimedGame()
		{
			Start();
			// The 300 gold set before Boom Town is chosen becomes the dialog's PerkCoins. The two
			// perks pressed next spend all of it, down to 0.
			GameState.Instance.Gold = 300;
			Engine.RunFor(1f);
			Program.Press("BoomTown");
			Engine.RunFor(1f);
			Program.Press("DialogButton");
			Engine.RunFor(1f);
			Assert.Equal("300", TextOf("PerkCoins"));
			Program.Press("ExtraTime");
			Program.Press("ExtraCrystals");
			Assert.Equal("0", TextOf("PerkCoins"));
			// A perk the coins don't cover is not picked.
			Program.Press("NoBushes");
			Assert.Equal("0", TextOf("PerkCoins"));
			// The gold drops to 120 only so the shown dialog can be read: the NoBushes entry then
			// shows its 150 cost with a prompt for coins. The 300 is put back before Start, which
			// then spends it to 0.
			GameState.Instance.Gold = 120;
			Assert.Contains("Cost: 150 - Get coins\n", Program.Show());
			GameState.Instance.Gold = 300;
			Program.Press("Start");
			Engine.RunFrame();
			Assert.Equal(GameGrid.PlayStyle.BoomTown, GameGrid.Instance.GamePlayStyle);
			Assert.Equal(0, GameState.Instance.Gold);
			Assert.Equal("4:00", TextOf("TimeRemaining"));
			Assert.Equal(GamePieces.ID.ITEM_CRYSTAL, GameGrid.Instance.NextItem.Piece);
			// Counts crates over the 36 cells, with x as i % 6 and y as i / 6. For example, i = 13
			// reads cell (1, 2).
			Assert.Equal(5, Enumerable.Range(0, 36).Count(i => Cell(GameGrid.Instance, i % 6, i / 6) == "crate"));
		}

		[Fact]
		public void TheCountdownWaitsWhileAnOverlayIsOpenAndEndsTheGameAtZero()
		{
			StartBoard(GameGrid.PlayStyle.BoomTown, Board, "tree");
			Engine.RunFor(10f);
			Assert.Equal("2:50", TextOf("TimeRemaining"));
			Program.Execute("key Menu");
			Engine.RunFor(30f);
			// StartBoard saves 180 seconds, so after 10 seconds the label reads 2:50. The 30
			// seconds under the menu leave the remaining time between 169 and 170, and one more
			// second after Close takes it below that.
			Assert.InRange(GameState.Instance.boomTownTimeRemaining, 169f, 170f);
			Program.Press("Close");
			Engine.RunFor(1f);
			Assert.InRange(GameState.Instance.boomTownTimeRemaining, 168f, 169.5f);
			Engine.RunFor(170f);
			Assert.True(GameGrid.Instance.IsGameOver);
			Assert.Equal("0:00", TextOf("TimeRemaining"));
			Assert.Equal("Game Over", TextOf("Title"));
		}

		[Fact]
		public void ABuildWithABonusRaisesTheComboThatMultipliesTheScore()
		{
			StartBoard(GameGrid.PlayStyle.BoomTown, @"
				. . . . . .
				. rock rock . . .
				. . . . . .
				. . . . . .
				. . . . . .
				. . . . . .", "rock");
			Program.Tap(3, 1);
			Assert.Equal("mountain", Cell(GameGrid.Instance, 3, 1));
			Assert.Equal(1.5f, GameState.Instance.boomTownCombo);
			Assert.Equal(1500, GameState.Instance.Score);
			Assert.Equal("Combo x1.5", TextOf("Combo"));
		}
	}
}
