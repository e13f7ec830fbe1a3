/*
 * Checks the startup path: Start loads the GameBoard level, whose services animate tweens, survive
 * a level reload without doubling and bring up the debug console only in a development build.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartTests : GameTest
	{
		[Fact]
		public void TheStartLoadsTheBoardAndItsServicesDriveTweens()
		{
			Start();
			Assert.Equal("GameBoard", Application.loadedLevelName);
			GameObject piece = new GameObject("piece");
			Tween.TweenPosition tween = Tween.Position(piece, Vector3.zero, new Vector3(4f, 0f, 0f), 0.5f, Tween.Interpolation.Linear);
			bool completed = false;
			tween.onComplete = () => completed = true;
			Engine.RunFor(0.25f);
			// Halfway through a 0.5 s linear tween from x 0 to 4, x should be near 2; the range
			// 1.5 to 2.5 allows for frame steps.
			Assert.InRange(piece.transform.position.x, 1.5f, 2.5f);
			// Another 0.3 s passes the end, so the tween settles exactly at 4, fires onComplete
			// and stops animating.
			Engine.RunFor(0.3f);
			Assert.Equal(4f, piece.transform.position.x);
			Assert.True(completed);
			Assert.False(tween.animating);
		}

		[Fact]
		public void ServicesSurviveALevelLoadAndAreNotLoadedTwice()
		{
			Start();
			Application.LoadLevel("GameBoard");
			Engine.RunFrame();
			Assert.Single(Object.FindObjectsOfType(typeof(TweenController)));
			Assert.Single(Object.FindObjectsOfType(typeof(PrefabLoader)));
		}

		[Fact]
		public void TheConsoleIsLoadedOnlyInADevelopmentBuild()
		{
			Start();
			Assert.True(CUDLR.Server.Instance == null);
			Engine.Reset();
			Start(development: true);
			Assert.NotNull(CUDLR.Server.Instance);
			// The console answers an unknown command with a "Command not found" message.
			Assert.StartsWith("Command not found", CUDLR.Console.Run("no such thing"));
		}
	}
}
