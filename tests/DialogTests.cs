/*
 * Opens the in-game menu with typed keys and checks its dialogs by whether their root objects are
 * active. The tests follow the menu's Help button sliding the menu out and back, a push button
 * that ignores a press while inactive or released elsewhere, and the game-over dialog that keeps
 * the menu closed until its button dismisses it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The in-game menu, its dialogs and the game-over dialog, through typed keys and presses.
	public class DialogTests : GameTest
	{
		static bool Shown(string root)
		{
			return Engine.SceneObjects().Any(go => go.activeInHierarchy && go.transform.parent == null && go.name == root);
		}

		/// <summary>
		/// Several dialogs can hold buttons with the same name, so the button is matched by its own
		/// name and its parent's name. Single fails the test when none or several match.
		/// </summary>
		static PushButton ButtonOn(string dialog, string name)
		{
			return UnityEngine.Object.FindObjectsOfType<PushButton>().Single(b => b.name == name && b.transform.parent.name == dialog);
		}

		[Fact]
		public void TheMenuKeyOpensTheMenuWhoseHelpButtonSlidesItOutForHelp()
		{
			Start();
			Program.Execute("key Menu");
			Engine.RunFor(1f);
			Assert.Contains("Store, Help, Leaderboards, Tutorial, Language, Rate, Tips, MoreGames, AboutUs, Close\n", Program.Show());
			Program.Press("Help");
			// The menu slides out before help opens.
			Assert.True(Shown("Menu(Clone)"));
			Assert.False(Shown("Help(Clone)"));
			Engine.RunFor(1f);
			Assert.False(Shown("Menu(Clone)"));
			Assert.Contains("Text: Match 3 or more like pieces to grow your town. / Trap the bears!\n", Program.Show());
			Program.Press("Back");
			Engine.RunFor(1f);
			Assert.False(Shown("Help(Clone)"));
			Program.Execute("key Escape");
			Engine.RunFor(1f);
			Program.Press("Close");
			Engine.RunFor(1f);
			Assert.False(Shown("Menu(Clone)"));
		}

		[Fact]
		public void AButtonActsOnlyWhenActiveAndReleasedOverIt()
		{
			Start();
			Program.Execute("key Menu");
			Engine.RunFor(1f);
			PushButton help = ButtonOn("Menu(Clone)", "Help");
			help.IsActive = false;
			Program.Press("Help");
			Engine.RunFor(1f);
			Assert.False(Shown("Help(Clone)"));

			help.IsActive = true;
			// The pointer goes down over Help and comes up over Close one frame later. Neither
			// button acts, so the menu stays open and help never opens.
			Input.SetMouse(Camera.main.WorldToScreenPoint(help.transform.position), true);
			Engine.RunFrame();
			Input.SetMouse(Camera.main.WorldToScreenPoint(ButtonOn("Menu(Clone)", "Close").transform.position), false);
			Engine.RunFor(1f);
			Assert.True(Shown("Menu(Clone)"));
			Assert.False(Shown("Help(Clone)"));
		}

		[Fact]
		public void AFullBoardOpensTheGameOverDialogAndTheMenuWaitsForIt()
		{
			StartBoard(FullBoard, "grass");
			Program.Tap(5, 5);
			Engine.RunFor(1f);
			string shown = Program.Show();
			// The game-over text is the final score, read from GameState at the moment of the
			// check.
			Assert.Contains("Title: Game Over\nText: " + GameState.Instance.Score + "\n", shown);
			Assert.Contains("Label: Continue\n", shown);
			Program.Execute("key Menu");
			Engine.RunFor(1f);
			Assert.False(Shown("Menu(Clone)"));

			Program.Press("DialogButton");
			Engine.RunFrame();
			Assert.False(Shown("StandardDialog(Clone)"));
			Assert.False(Shown("DarkenScreen"));
			Program.Execute("key Menu");
			Engine.RunFor(1f);
			Assert.True(Shown("Menu(Clone)"));
		}
	}
}
