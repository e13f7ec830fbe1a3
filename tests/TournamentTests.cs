/*
 * Covers tournaments, matches and events by setting PropellerSDK's static fields before each
 * start. The game reads tournamentInfo, challengeCount and nextMatch, and submittedResults
 * collects the results it sends back. Reload loads GameBoard again and runs a frame, so the
 * challenge label is rebuilt from the current count. The event test registers an IgniteEvent in
 * IgniteEvent.events and marks the game state as playing that event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// Tournaments, matches and events through the tournament service's stand-in.
	public class TournamentTests : GameTest
	{
		static void Reload()
		{
			Application.LoadLevel("GameBoard");
			Engine.RunFrame();
		}

		[Fact]
		public void TheConsoleTogglesAndQueriesATournament()
		{
			Start(development: true);
			Program.Execute("query tourny");
			Assert.Contains("Is tournament available? False", Debug.lines);
			Program.Execute("toggle tourny");
			Assert.Contains("New tournament availability: True", Debug.lines);
			Program.Execute("query tourny");
			Assert.Contains("Is tournament available? True", Debug.lines);
		}

		[Fact]
		public void ATournamentTheServiceReportsShowsItsCountdown()
		{
			// endDate is in seconds since the Unix epoch, two hours ahead. A moment has passed by
			// the check, so the countdown should read 1:59.
			long end = (long)(DateTime.UtcNow.AddHours(2) - new DateTime(1970, 1, 1)).TotalSeconds;
			PropellerSDK.tournamentInfo = new Dictionary<string, string> { { "name", "cup" }, { "endDate", end.ToString() } };
			// A game start asks the service, and what shows while a tournament runs hears its answer.
			Start();
			Assert.StartsWith("Tournament ends in 1:59:", TextOf("Countdown"));
		}

		[Fact]
		public void TheChallengeLabelShowsTheCountTheServiceReportsAndHidesAtZero()
		{
			// The count is set before Start and shown after a reload. At zero the label is gone,
			// and TextOf returns null.
			PropellerSDK.challengeCount = 3;
			Start();
			Reload();
			Assert.Equal("3", TextOf("ChallengeCount"));
			PropellerSDK.challengeCount = 0;
			Reload();
			Assert.Null(TextOf("ChallengeCount"));
		}

		[Fact]
		public void TheChoosersTournamentButtonPlaysAFairPlayMatchWhoseScoreIsSubmittedAtTheEnd()
		{
			long end = (long)(DateTime.UtcNow.AddHours(2) - new DateTime(1970, 1, 1)).TotalSeconds;
			PropellerSDK.tournamentInfo = new Dictionary<string, string> { { "name", "cup" }, { "endDate", end.ToString() } };
			PropellerSDK.nextMatch = new Dictionary<string, string> {
				{ "paramsJSON", "{\"adsAllowed\": false, \"fairPlay\": true}" }, { "tournamentID", "7" }, { "matchID", "8" } };
			Start();
			Engine.RunFor(1f);
			Program.Press("Tournament");
			Engine.RunFor(1f);
			Program.Press("DialogButton");
			Engine.RunFor(1f);
			Program.Press("Start");
			Engine.RunFrame();
			Assert.Equal(GameGrid.PlayStyle.BoomTown, GameGrid.Instance.GamePlayStyle);
			Assert.True(FuelSDKTripleTownIntegration.IsFairPlayEnforced);
			// UIBank is disabled during the fair-play match and enabled again once the game is
			// reloaded outside any match.
			Assert.False(UnityEngine.Object.FindObjectOfType<UIBank>().enabled);

			// Cutting the Boom Town clock to 0.1 s ends the match within the next second, which
			// submits exactly one result with match id 8 and the final score.
			GameState.Instance.boomTownTimeRemaining = 0.1f;
			Engine.RunFor(1f);
			Assert.Equal("8", PropellerSDK.submittedResults.Single()["matchID"]);
			Assert.Equal(GameState.Instance.Score.ToString(), PropellerSDK.submittedResults.Single()["score"]);
			// Outside a match, and in a game of one's own, there is no fair play to enforce.
			Assert.False(FuelSDKTripleTownIntegration.IsFairPlayEnforced);
			GameState.Instance.SavedMultiplayerFlag = Multiplayer.Disabled;
			Reload();
			Assert.True(UnityEngine.Object.FindObjectOfType<UIBank>().enabled);
		}

		[Fact]
		public void AnEventMissionCountsThePiecesMatchedAndEndsTheGameWhenDone()
		{
			// The event runs from an hour ago to two hours ahead, and its only rule counts
			// ITEM_GRASS_MATCHED up to a target of 6.
			IgniteEvent.events["e1"] = new IgniteEvent {
				StartTime = DateTime.Now.AddHours(-1), EndTime = DateTime.Now.AddHours(2),
				activity = new IgniteMission { Rules = new Dictionary<string, MissionRuleData> {
					{ "bushes", new MissionRuleData { Kind = MissionRuleType.spot, Variable = "ITEM_GRASS_MATCHED", Target = 6 } } } } };
			StartBoard(@"
				. . . . . .
				. grass grass . . .
				. . . . . .
				. . . . . .
				. grass grass . . .
				. . . . . .", "grass", 0, "rock", "grass");
			GameState.Instance.IsIgniteEvent = true;
			GameState.Instance.IgniteEventId = "e1";
			Engine.RunFrame();
			Engine.RunFrame();
			Assert.Equal("0/6", TextOf("EventProgress"));
			// Two hours ahead, less the moments already passed, reads as 1h 59m, hence the prefix.
			Assert.StartsWith("1h 5", TextOf("EventTime"));
			// Tapping (3,1) beside the grass at (1,1) and (2,1) matches three grass for 3/6. The
			// tap at (3,4) must then finish the mission and end the game.
			Program.Tap(3, 1);
			Engine.RunFrame();
			Assert.Equal("3/6", TextOf("EventProgress"));
			Assert.False(GameGrid.Instance.IsGameOver);
			Program.Tap(3, 4);
			Engine.RunFrame();
			Assert.True(GameGrid.Instance.IsGameOver);
			Assert.Equal("Game Over", TextOf("Title"));
		}
	}
}
