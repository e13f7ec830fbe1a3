/*
 * Drives the leaderboard sign-in, the relive offer after a game ends and the publisher's menu
 * pages through the shared GameTest harness. The constructor resets the static sign-in and relive
 * state that the tests share, then lets later sign-ins succeed unless a test says otherwise.
 * OpenLeaderboards sets the build platform, starts a board and walks the menu to the leaderboards.
 * Shown matches active root objects by name. EndTheGame starts FullBoard and taps (5,5), after
 * which the tests expect the game to be over.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// Signing in to the platform's game services, and the publisher edition's buttons.
	public class SignInTests : GameTest
	{
		public SignInTests()
		{
			// Signed out, as on a new device: an earlier test may have signed in.
			AndroidGoogleGameServices.signInSucceeds = false;
			// With signInSucceeds false this attempt fails, which clears any earlier sign-in.
			// Setting the flag back to true only afterwards lets each test choose how its own
			// sign-in ends.
			AndroidGoogleGameServices.StartConnection();
			Leaderboards.Instance.IsGameCenterInitialized = false;
			AndroidGoogleGameServices.signInSucceeds = true;
			SkyNet.currentReliveState = SkyNet.ReliveState.None;
		}

		static bool Shown(string root)
		{
			// Only active objects without a parent count, so a hidden object or a child with the
			// same name does not.
			return Engine.SceneObjects().Any(go => go.activeInHierarchy && go.transform.parent == null && go.name == root);
		}

		void OpenLeaderboards(BuildConfiguration.Platform platform)
		{
			BuildConfiguration.Instance.platform = platform;
			StartBoard(Board, "grass");
			Program.Execute("key Menu");
			Engine.RunFor(1f);
			Program.Press("Leaderboards");
			Engine.RunFor(1f);
		}

		[Fact]
		public void TheSettingsPlatformsSignInButtonSignsInAndGoes()
		{
			OpenLeaderboards(BuildConfiguration.Platform.Standard);
			Assert.Contains("Buttons: Back\n", Program.Show());
			// The second half starts afresh: the data path is restored and the BuildConfiguration
			// instance is cleared before the AndroidGoogle platform is chosen.
			Engine.Reset();
			Application.persistentDataPath = dataPath;
			BuildConfiguration.Instance = null;
			OpenLeaderboards(BuildConfiguration.Platform.AndroidGoogle);
			Assert.Contains("Buttons: GoogleSignIn, Back\n", Program.Show());
			Program.Press("GoogleSignIn");
			Engine.RunFrame();
			Assert.True(Leaderboards.Instance.EnableOnline);
			Assert.Contains("Buttons: Back\n", Program.Show());
		}

		[Fact]
		public void AFailedSignInShowsItsNoticeUntilItIsClosedOnce()
		{
			AndroidGoogleGameServices.signInSucceeds = false;
			OpenLeaderboards(BuildConfiguration.Platform.AndroidGoogle);
			Program.Press("GoogleSignIn");
			Engine.RunFor(1f);
			Assert.Equal("Could not sign in. Try again later.", TextOf("Text"));
			Program.Press("SignInFailureOK");
			Engine.RunFrame();
			// Once the notice has been closed, a second failing press shows no notice, while the
			// sign-in button stays on screen.
			Assert.False(Shown("SignInFailure(Clone)"));
			Program.Press("GoogleSignIn");
			Engine.RunFrame();
			Assert.False(Shown("SignInFailure(Clone)"));
			Assert.Contains("GoogleSignIn", Program.Show());
		}

		void EndTheGame()
		{
			StartBoard(FullBoard, "grass");
			Program.Tap(5, 5);
			Engine.RunFor(1f);
		}

		[Fact]
		public void ARelivePlayerHasContinuesTheEndedGame()
		{
			EndTheGame();
			int gold = GameState.Instance.Gold;
			// With one relive held, using it reopens the game, empties the tapped cell (5,5),
			// spends the relive and hides the game-over screen. The gold check after the next
			// ending shows the relive cost no coins.
			GameState.Instance.aliveCount = 1;
			Program.Press("UseRelive");
			Engine.RunFrame();
			Assert.False(GameGrid.Instance.IsGameOver);
			Assert.Equal(".", Cell(GameGrid.Instance, 5, 5));
			Assert.Equal(0, GameState.Instance.aliveCount);
			Assert.False(Shown("GameOver(Clone)"));
			Program.Tap(5, 5);
			Assert.True(GameGrid.Instance.IsGameOver);
			Assert.Equal(gold, GameState.Instance.Gold);
		}

		[Fact]
		public void WithoutARelivePaidForTheGameStaysOver()
		{
			EndTheGame();
			// With no relives held and none bought, UseRelive leaves the game over and its screen
			// shown.
			Program.Press("UseRelive");
			Engine.RunFrame();
			Assert.True(GameGrid.Instance.IsGameOver);
			Assert.True(Shown("GameOver(Clone)"));

			// An unpaid buy spends none of the relives held.
			EndTheGame();
			GameState.Instance.aliveCount = 2;
			Program.Press("BuyRelive");
			Engine.RunFrame();
			Assert.True(GameGrid.Instance.IsGameOver);
			Assert.Equal(2, GameState.Instance.aliveCount);

			EndTheGame();
			// Only with paysNextPurchase set does BuyRelive resume the game.
			SkyNet.paysNextPurchase = true;
			Program.Press("BuyRelive");
			Engine.RunFrame();
			Assert.False(GameGrid.Instance.IsGameOver);

			EndTheGame();
			Program.Press("BuyUnlimited");
			// BuyUnlimited without a paid purchase leaves HasUnlimitedMoves false.
			Assert.False(GameState.Instance.HasUnlimitedMoves);
		}

		[Fact]
		public void MoreGamesAndAboutUsOpenThePublishersPages()
		{
			StartBoard(Board, "grass");
			Program.Execute("key Menu");
			Engine.RunFor(1f);
			Program.Press("MoreGames");
			// Each page press is checked only through the line it writes to Debug.lines. The menu
			// is gone after MoreGames, so it is opened again before AboutUs.
			Assert.Contains("SkyNet: more games page", Debug.lines);
			Assert.False(Shown("Menu(Clone)"));
			Program.Execute("key Menu");
			Engine.RunFor(1f);
			Program.Press("AboutUs");
			Assert.Contains("SkyNet: about us page", Debug.lines);
		}
	}
}
