using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The people and pets of the houses on the board.
	public class VillagerTests : GameTest
	{
		const string Huts = @"
			. . . . . .
			. hut . . . .
			. . . . . .
			. . . . . .
			. . . . hut hut
			. . . . . .";

		static Villagers[] People()
		{
			return Object.FindObjectsOfType<Villagers>().Where(v => !v.IsAnimal).ToArray();
		}

		[Fact]
		public void EachHouseHasAVillagerWhoComesOutAndTalks()
		{
			// The town's last talk is a static, kept from the program an earlier test ran.
			typeof(Villagers).GetField("lastTalkTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, -30f);
			StartBoard(Huts, "grass");
			Assert.Equal(3, People().Length);
			Assert.All(People(), v => Assert.Equal(Villagers.Action.InsideHome, v.currentAction));
			var cameOut = new System.Collections.Generic.HashSet<Villagers>();
			for (int i = 0; i < 6 * 30; i++) {
				Engine.RunFrame();
				cameOut.UnionWith(People().Where(v => v.currentAction != Villagers.Action.InsideHome));
			}
			Assert.Equal(3, cameOut.Count);
			bool talked = false;
			for (int i = 0; i < 90 * 30 && !talked; i++) {
				Engine.RunFrame();
				talked = Object.FindObjectOfType<VillagerSpeechBubble>() != null;
			}
			Assert.True(talked);
		}

		[Fact]
		public void ABearNextToAVillagerSendsHimHomeAndAChangedHouseLosesHim()
		{
			StartBoard(Huts, "bear", 0, "hut");
			Villagers first = People().Single(v => v.home.x == 1f);
			// Out of his house, not on his way back in.
			for (int i = 0; i < 30 * 30 && (first.currentAction == Villagers.Action.InsideHome || first.currentAction == Villagers.Action.GoHome); i++)
				Engine.RunFrame();
			Villagers[] others = People().Where(v => v != first).ToArray();
			// He stands still a while at a place next to the bear's cell.
			first.currentAction = Villagers.Action.Idle;
			first.timer = 1000f;
			first.current = new Vector2(2f, 2.3f);
			// The bear walks from its cell, always next to where the villager stands.
			Program.Tap(2, 2);
			Assert.Equal(Villagers.Action.WaitBeforeScared, first.currentAction);
			Engine.RunFor(5f);
			Assert.Equal(Villagers.Action.InsideHome, first.currentAction);
			// Three huts make a house: its two old villagers leave, and the house gets one.
			Program.Tap(3, 4);
			for (int i = 0; i < 60 * 30 && others.Any(v => v); i++)
				Engine.RunFrame();
			Assert.All(others, v => Assert.False(v));
			Assert.Single(People(), v => v.home == new Vector2(3f, 4.3f));
		}

		[Fact]
		public void APetTheStoreSoldComesWithANewHouse()
		{
			StartBoard(Huts, "hut");
			GameState.Instance.UnlockDecoration(GamePieces.ID.ITEM_DOG);
			Program.Tap(3, 4);
			Engine.RunFrame();
			Villagers pet = Object.FindObjectsOfType<Villagers>().Single(v => v.IsAnimal);
			Assert.Equal(GamePieces.ID.ITEM_DOG, pet.animalType);
			Assert.Equal(new Vector2(3f, 4f), pet.home);
		}
	}
}
