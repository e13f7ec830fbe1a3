/*
 * Checks what the game reports to Phantasm from its start: the install, start and end events
 * recorded in Phantasm.sent, the A/B groups drawn from a manifest, the development console, and
 * the notifications setting. Each test begins with an empty event list. Restart stands in for a
 * second run of the app on the same device. Tests that depend on the A/B draw keep running frames
 * until its result shows in PlayerPrefs or in the log.
 */
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using VeldeNia.TripleTown;
using Xunit;

namespace Tests
{
	// The A/B tests, the analytics events and the notifications setting, from the start.
	public class AnalyticsTests : GameTest
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so every test starts with an empty event list,
		/// and Sent() compares only the events that test caused.
		/// </summary>
		public AnalyticsTests()
		{
			Phantasm.sent.Clear();
		}

		static string[] Sent()
		{
			return Phantasm.sent.Select(e => e.name).ToArray();
		}

		// Runs frames until the A/B manifest has been read, as read shows.
		static void WaitForManifest(System.Func<bool> read)
		{
			// Gives up after ten seconds without failing; the asserts that follow then report what
			// is missing.
			var watch = System.Diagnostics.Stopwatch.StartNew();
			while (!read() && watch.ElapsedMilliseconds < 10000) {
				Thread.Sleep(10);
				Engine.RunFrame();
			}
		}

		void Restart()
		{
			// Keeps the build configuration and the data path across Engine.Reset, so the next
			// start uses the same settings and reads the same saved prefs.
			BuildConfiguration settings = BuildConfiguration.Instance;
			Engine.Reset();
			Application.persistentDataPath = dataPath;
			BuildConfiguration.Instance = settings;
			Program.Start();
		}

		[Fact]
		public void AFirstRunDrawsTheGroupsAndSendsTheInstallsAndTheNextRunOnlyStarts()
		{
			Start(newPlayer: true);
			WaitForManifest(() => PlayerPrefs.HasKey("ABTestVersion_doubler"));
			Assert.Equal(new[] { "app_installs", "phantasm_installs", "proc_starts", "game_starts" }, Sent());
			// Index 1 is phantasm_installs in the sequence checked above; a value of 1 marks it as
			// an app install as well.
			Assert.Equal(1, Phantasm.sent[1]["is_also_app_install"]);
			string doubler = ABTest.instance.GetGroup("doubler");
			Assert.Contains(doubler, new[] { "enabled", "disabled" });

			Phantasm.sent.Clear();
			Restart();
			// The tutorial not yet done starts again.
			Assert.Equal(new[] { "proc_starts", "game_starts" }, Sent());
			Assert.Equal(doubler, ABTest.instance.GetGroup("doubler"));
			Assert.Contains("doubler:" + doubler + ";", (string)Phantasm.commonFields["split_tests"]);
		}

		[Fact]
		public void AnEarlierInstallOfTheGameIsNoNewAppInstall()
		{
			Application.persistentDataPath = dataPath;
			// A stored app version counts as an earlier install, so app_installs is not sent and
			// sent[0] is phantasm_installs with a flag of 0.
			PlayerPrefs.SetString("Kontagent_AppVersion", "0.9");
			Start(newPlayer: true);
			Assert.Equal(new[] { "phantasm_installs", "proc_starts", "game_starts" }, Sent());
			Assert.Equal(0, Phantasm.sent[0]["is_also_app_install"]);
		}

		[Fact]
		public void AGameStartAndAGameEndEachSendTheirEvent()
		{
			StartBoard(FullBoard, "grass");
			// On a full board this tap ends the game, so the last event is game_ends.
			Program.Tap(5, 5);
			Phantasm.Event end = Phantasm.sent.Last();
			Assert.Equal("game_ends", end.name);
			Assert.Equal("board_full", end["cause"]);
			Assert.Equal(GameState.Instance.Score, end["score"]);
			SelectMap.StartGameMode(GameGrid.PlayStyle.Tiny, Multiplayer.Disabled);
			Engine.RunFrame();
			Assert.Equal("game_starts", Phantasm.sent.Last().name);
			Assert.NotEqual(end["game_id"], Phantasm.sent.Last()["game_id"]);
		}

		[Fact]
		public void AManifestGroupIsDrawnOncePerTestVersion()
		{
			string manifest = Path.Combine(dataPath, "manifest.json");
			Directory.CreateDirectory(dataPath);
			BuildConfiguration.Instance = BuildConfiguration.FromJson(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Development.json")));
			BuildConfiguration.Instance.settings.abTestManifestUrl = new System.Uri(manifest).AbsoluteUri;

			// With p 0 for a and p 1 for b, the draw can only give b.
			File.WriteAllText(manifest, "{\"tests\": [{\"id\": \"t\", \"version\": 1, \"groups\": [{\"group\": \"a\", \"p\": 0}, {\"group\": \"b\", \"p\": 1}]}]}");
			Program.Start();
			WaitForManifest(() => PlayerPrefs.HasKey("ABTestVersion_t"));
			Assert.Equal("b", ABTest.instance.GetGroup("t"));

			// The same version draws nothing new; a bad group list is no draw and keeps the version.
			File.WriteAllText(manifest, "{\"tests\": [{\"id\": \"t\", \"version\": 1, \"groups\": [{\"group\": \"a\", \"p\": 1}]}, {\"id\": \"u\", \"version\": 1, \"groups\": [{\"group\": \"a\"}]}]}");
			Restart();
			// Test u gets no version key to poll, so this waits for the log line about its missing
			// p.
			WaitForManifest(() => Debug.lines.Any(line => line.Contains("'p' is not defined")));
			Assert.Equal("b", ABTest.instance.GetGroup("t"));
			Assert.Equal("", ABTest.instance.GetGroup("u"));
			Assert.False(PlayerPrefs.HasKey("ABTestVersion_u"));

			// Version 2 offers only a at p 1, so the new draw must give a.
			File.WriteAllText(manifest, "{\"tests\": [{\"id\": \"t\", \"version\": 2, \"groups\": [{\"group\": \"a\", \"p\": 1}]}]}");
			Restart();
			WaitForManifest(() => PlayerPrefs.GetInt("ABTestVersion_t") == 2);
			Assert.Equal("a", ABTest.instance.GetGroup("t"));
		}

		[Fact]
		public void TheDevelopmentConsoleSetsAGroupAndThePhantasmLogging()
		{
			Start(development: true);
			// The group is set over the one the manifest draws.
			WaitForManifest(() => PlayerPrefs.HasKey("ABTestVersion_doubler"));
			Program.Execute("set abtest doubler disabled");
			Assert.Equal("disabled", ABTest.instance.GetGroup("doubler"));
			Assert.Contains("doubler:disabled;", (string)Phantasm.commonFields["split_tests"]);
			Program.Execute("phantasm logging error");
			Assert.Equal(Phantasm.LogLevel.Error, Phantasm.Verbosity);
			// Sets the static verbosity back to Warning for later tests.
			Phantasm.Verbosity = Phantasm.LogLevel.Warning;
		}

		[Fact]
		public void TheNotificationsSettingTurnsOffAndOnThroughTheFactorysController()
		{
			Start();
			// Reads the setting back through new Get calls and checks that the notifications
			// common field follows it.
			INotificationsController notifications = NotificationsControllerFactory.Get();
			notifications.SetIsNotificationsEnabled(false);
			Assert.False(NotificationsControllerFactory.Get().IsNotificationsEnabled);
			Assert.Equal(false, Phantasm.commonFields["notifications"]);
			notifications.SetIsNotificationsEnabled(true);
			Assert.True(NotificationsControllerFactory.Get().IsNotificationsEnabled);
			Assert.Equal(true, Phantasm.commonFields["notifications"]);
		}
	}
}
