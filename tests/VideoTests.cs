/*
 * Tests rewarded videos around the locked Boom Town. OpenLockedBoomTown plays a trial game so that
 * Boom Town becomes locked, deletes its save, then opens the map chooser and presses Boom Town.
 * The video services pick their API when they start, depending on the platform and on unlimited
 * moves, so tests that change either reset the engine and start again. Rewards and exits are
 * counted through ShowAd callbacks, and ad results arrive as UnitySendMessage calls.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// Rewarded videos: the video button of the locked Boom Town, and the providers behind it.
	public class VideoTests : GameTest
	{
		static bool Shown(string root)
		{
			return Engine.SceneObjects().Any(go => go.activeInHierarchy && go.transform.parent == null && go.name == root);
		}

		// A trial game played and over, then the chooser's Boom Town pressed.
		static void OpenLockedBoomTown()
		{
			StartBoomTownButton.StartBoomTown(Multiplayer.Disabled, false, "");
			Engine.RunFrame();
			Assert.True(GameState.Instance.IsBoomTownLocked);
			GameState.Instance.DeleteSaveGame(GameGrid.PlayStyle.BoomTown, Multiplayer.Disabled, false, "");
			Object.Instantiate(GameGrid.Instance.chooseMap);
			Engine.RunFor(1f);
			Program.Press("BoomTown");
			Engine.RunFor(1f);
		}

		[Fact]
		public void AVideoWatchedOpensTheLockedBoomTownTrial()
		{
			Start();
			Engine.RunFor(1f);
			OpenLockedBoomTown();
			Assert.Contains("Buttons: Back, WatchVideo\n", Program.Show());
			Program.Press("WatchVideo");
			Engine.RunFor(1f);
			Assert.False(GameState.Instance.IsBoomTownLocked);
			Assert.True(Shown("ChooseMap(Clone)"));
			Assert.Contains("TrialTime: Free trial\n", Program.Show());
		}

		[Fact]
		public void WithUnlimitedTurnsThereIsNoVideoButton()
		{
			Start();
			GameState.Instance.HasUnlimitedMoves = true;
			// The video services choose their plugin when they start: here, none.
			Engine.Reset();
			// The data path is restored after the reset so that the second start reads the save in
			// which unlimited moves were set.
			Application.persistentDataPath = dataPath;
			Start();
			Engine.RunFor(1f);
			Assert.IsType<BrandBoostDummyApi>(BrandBoost.instance.api);
			Assert.IsType<VungleDummyApi>(Vungle.instance.api);
			GameState.Instance.HasUnlimitedMoves = false;
			OpenLockedBoomTown();
			Assert.Contains("Buttons: Back\n", Program.Show());
		}

		[Fact]
		public void OnlyAnAndroidDeviceGetsTheAndroidPlugins()
		{
			// A Linux player gets the dummy APIs. After the reset the platform is no longer Linux,
			// and the Android APIs are expected.
			Application.platform = RuntimePlatform.LinuxPlayer;
			Start();
			Engine.RunFrame();
			Assert.IsType<BrandBoostDummyApi>(BrandBoost.instance.api);
			Assert.IsType<VungleDummyApi>(Vungle.instance.api);

			Engine.Reset();
			Application.persistentDataPath = dataPath;
			Start();
			Engine.RunFrame();
			Assert.IsType<BrandBoostAndroidApi>(BrandBoost.instance.api);
			Assert.IsType<VungleAndroidApi>(Vungle.instance.api);
		}

		[Fact]
		public void AVideoShownForARewardPaysItAndNotTheTrial()
		{
			Start();
			Engine.RunFor(1f);
			StartBoomTownButton.StartBoomTown(Multiplayer.Disabled, false, "");
			Engine.RunFor(1f);
			int rewards = 0, exits = 0;
			// Both providers run their reward and exit callbacks within one frame, and neither
			// unlocks Boom Town while a caller is waiting.
			Vungle.instance.ShowAd(() => rewards++, () => exits++);
			BrandBoost.instance.ShowAd(() => rewards++, () => exits++);
			Engine.RunFrame();
			Assert.Equal(2, rewards);
			Assert.Equal(2, exits);
			Assert.True(GameState.Instance.IsBoomTownLocked);

			// With no one waiting for it, a reward opens the trial.
			Vungle.instance.api.DisplayIncentivizedAdvert(KontagentApi.Instance.UserId, true);
			Engine.RunFrame();
			Assert.False(GameState.Instance.IsBoomTownLocked);
		}

		[Fact]
		public void AVideoLeftUnfinishedPaysNothingThenOrWithTheNextOne()
		{
			Application.platform = RuntimePlatform.LinuxPlayer;
			Start();
			Engine.RunFrame();
			int unfinished = 0, watched = 0;
			// The network tells how each video ended, here without a plugin.
			Vungle.instance.ShowAd(() => unfinished++, () => { });
			Engine.UnitySendMessage("Vungle", "onVungleAdView", "false");
			Engine.UnitySendMessage("Vungle", "onVungleAdEnd", "");
			Engine.RunFrame();
			Vungle.instance.ShowAd(() => watched++, () => { });
			Engine.UnitySendMessage("Vungle", "onVungleAdView", "true");
			Engine.RunFrame();
			Assert.Equal(0, unfinished);
			Assert.Equal(1, watched);
		}
	}
}
