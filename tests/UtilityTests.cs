/*
 * Checks the timer and sprite-batch utilities: PulseTimer keeps moving at a time scale of zero, an
 * InverseRampDown interval starts at 1, and Ranking puts sprites drawn on a later frame after the
 * earlier ones.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	// The game's timers and sprite batches.
	public class UtilityTests : GameTest
	{
		[Fact]
		public void TimersRunOnWhileTheTimeScaleIsZero()
		{
			GameGrid grid = StartBoard(Board, "grass");
			Time.timeScale = 0f;
			Engine.RunFor(0.2f);
			float pulse = grid.PulseTimer.Position;
			Engine.RunFrame();
			// After 0.2 s at scale zero the position lies between 0 and 0.1, and one more frame
			// must still change it.
			Assert.InRange(pulse, 0f, 0.1f);
			Assert.NotEqual(pulse, grid.PulseTimer.Position);
		}

		[Fact]
		public void InverseRampDownStartsWhereRampDownEnds()
		{
			Timers.Interval timer = new Timers.Interval(1f);
			timer.SetInterpolationStyle(Timers.InterpolationStyle.InverseRampDown);
			timer.StartTimer();
			Assert.Equal(1f, timer.T);
		}

		[Fact]
		public void SpritesAddedOnALaterFrameGoAfterTheOthers()
		{
			Ranking ranks = new GameObject("Ranks").AddComponent<Ranking>();
			ranks.Setup(2);
			Assert.True(ranks.DrawSprite(Ranking.ID.item_rank_plains_outline, 0f, 0f, 1f, 1f));
			Engine.RunFrame();
			Assert.True(ranks.DrawSprite(Ranking.ID.item_rank_field_outline, 2f, 0f, 3f, 1f));
			// Index 4 must hold the second sprite's first corner (2,0,0), which follows the first
			// sprite's vertices.
			Assert.Equal(new Vector3(2f, 0f, 0f), ranks.vertices[4]);
		}
	}
}
