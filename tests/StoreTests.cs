/*
 * Exercises the in-game store from the menu to a purchase. OpenStore presses Menu, then Store,
 * running a second after each. StoreOpen finds the active store clone, and Titles reads every
 * StoreItem's title. Coin purchases are checked through GameState gold and pieces. Paid items go
 * through StoreManager, which grants them only when paysNextPurchase is set. The last tests reach
 * into the ScrollArea and ScrollAreaConstructor behind the store's lists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	// The store, opened from the in-game menu, and the billing stand-in behind it.
	public class StoreTests : GameTest
	{
		public StoreTests()
		{
			// Emptied first so that the exact list asserted in the billing test holds only that
			// test's requests.
			StoreManager.Instance.purchases.Clear();
		}

		void OpenStore()
		{
			Program.Execute("key Menu");
			Engine.RunFor(1f);
			Program.Press("Store");
			Engine.RunFor(1f);
		}

		static bool StoreOpen()
		{
			return Engine.SceneObjects().Any(go => go.name == "Store(Clone)" && go.activeInHierarchy);
		}

		static string[] Titles()
		{
			return UnityEngine.Object.FindObjectsOfType<StoreItem>().Select(item => item.title.text).ToArray();
		}

		[Fact]
		public void TheStoreOpensOnItsFeaturedTabAndTheTabsSwitch()
		{
			StartBoard(Board, "grass");
			OpenStore();
			// The store opens on the featured tab, where Crystal is listed. The coins tab replaces
			// it with coin packs, and the decorative tab lists Autumn.
			Assert.Contains("Title: Crystal\n", Program.Show());
			Program.Press("CoinsTab");
			string shown = Program.Show();
			Assert.DoesNotContain("Title: Crystal\n", shown);
			Assert.Contains("HowMany: 2000 coins\nCost: $0.99\n", shown);
			Program.Press("DecorativeTab");
			Assert.Contains("Title: Autumn\n", Program.Show());
		}

		[Fact]
		public void WithoutItsFeaturedTabTheStoreOpensOnCoinsAndTheOtherTabsStillOpen()
		{
			StartBoard(Board, "grass");
			// With the featured tab disabled, both the opening view and a press of FeaturedTab
			// show the coins list instead.
			GameGrid.Instance.store.GetComponent<Store>().enableFeaturedTab = false;
			OpenStore();
			Assert.Contains("HowMany: 2000 coins\n", Program.Show());
			Program.Press("DecorativeTab");
			Assert.Contains("Title: Autumn\n", Program.Show());
			Program.Press("FeaturedTab");
			Assert.Contains("HowMany: 2000 coins\n", Program.Show());
		}

		[Fact]
		public void ACrystalBoughtForCoinsIsTheNextPieceAndTooFewCoinsBuyNothing()
		{
			StartBoard(Board, "grass");
			// 1000 gold is too little: the buy is refused, the store stays open and the gold is
			// unchanged. At 2000 the same buy leaves 500, so the crystal costs 1500; the buy also
			// closes the store and puts the crystal next.
			GameState.Instance.Gold = 1000;
			OpenStore();
			Program.Press("Crystal/Buy");
			Engine.RunFor(1f);
			Assert.True(StoreOpen());
			Assert.Equal(1000, GameState.Instance.Gold);

			GameState.Instance.Gold = 2000;
			Program.Press("Crystal/Buy");
			Engine.RunFor(1f);
			Assert.False(StoreOpen());
			Assert.Equal(500, GameState.Instance.Gold);
			Assert.Equal(GamePieces.ID.ITEM_CRYSTAL, GameGrid.Instance.NextItem.Piece);
			// The grass in hand waits under it.
			Assert.Equal(GamePieces.ID.ITEM_GRASS, GameGrid.Instance.GetPieceStackItem(GameGrid.Instance.PieceStackCount - 1));
		}

		[Fact]
		public void ADecorationBoughtForCoinsTurnsOffAndOn()
		{
			StartBoard(Board, "grass");
			// Going from 20000 gold to 0 puts Autumn's price at 20000. Once the skin is owned, the
			// same Buy button toggles it, and the price line reads Turn off or Turn on.
			GameState.Instance.Gold = 20000;
			OpenStore();
			Program.Press("DecorativeTab");
			Program.Press("Autumn/Buy");
			Engine.RunFor(1f);
			Assert.Equal(0, GameState.Instance.Gold);
			Assert.True(GameState.Instance.IsDecorationEnabled(GamePieces.ID.SKIN_AUTUMN));

			OpenStore();
			Program.Press("DecorativeTab");
			Assert.Contains("Price: Turn off\n", Program.Show());
			Program.Press("Autumn/Buy");
			Engine.RunFor(1f);
			Assert.False(GameState.Instance.IsDecorationEnabled(GamePieces.ID.SKIN_AUTUMN));
			OpenStore();
			Program.Press("DecorativeTab");
			Assert.Contains("Price: Turn on\n", Program.Show());
		}

		[Fact]
		public void APaidItemGoesToBillingWhichGrantsOnlyWhatIsPaid()
		{
			StartBoard(Board, "grass");
			OpenStore();
			// Neither press is paid for, so both requests are logged by game id in press order,
			// yet they grant nothing.
			Program.Press("Unlimited Turns/Buy");
			Program.Press("CoinsTab");
			Program.Press("Buy 2000 coins");
			Engine.RunFrame();
			Assert.Equal(new[] { "unlimited", "coins_2000" }, StoreManager.Instance.purchases.Select(item => item.gameId));
			Assert.False(GameState.Instance.HasUnlimitedMoves);
			Assert.Equal(0, GameState.Instance.Gold);
			// A failed coin purchase closes the store.
			Assert.False(StoreOpen());

			// The flag is set before each direct BuyItem: coins_5000 then adds 5000 gold, and
			// animals sets HasAllAnimals.
			StoreManager.Instance.paysNextPurchase = true;
			StoreManager.Instance.BuyItem(StoreManager.Instance.GetBillingItemFromGameId("coins_5000"));
			Assert.Equal(5000, GameState.Instance.Gold);
			StoreManager.Instance.paysNextPurchase = true;
			StoreManager.Instance.BuyItem(StoreManager.Instance.GetBillingItemFromGameId("animals"));
			Assert.True(GameState.Instance.HasAllAnimals);
		}

		[Fact]
		public void OwnedItemsAreNotSoldAndEachPieceHasItsLimit()
		{
			StartBoard(Board, "grass");
			GameState.Instance.HasUnlimitedMoves = true;
			GameState.Instance.UnlockDecoration(GamePieces.ID.SKIN_WINTER);
			GameState.Instance.Gold = 100000;
			OpenStore();
			Assert.DoesNotContain("Clock Tower", Titles());
			Assert.DoesNotContain("Unlimited Turns", Titles());
			// The winter skin is owned: its paid twin is gone and the one for coins turns it off.
			Program.Press("DecorativeTab");
			Assert.Single(Titles(), "Winter");
			Program.Press("FeaturedTab");

			// Seven grass buys, reopening the store after each because a buy closes it, use up the
			// grass allowance. The eighth press then charges nothing.
			for (int i = 0; i < 7; i++) {
				Program.Press("Grass/Buy");
				Engine.RunFor(1f);
				OpenStore();
			}
			Assert.Equal(0, GameState.Instance.GetNumStoreItemsRemainingID(GamePieces.ID.ITEM_GRASS));
			int gold = GameState.Instance.Gold;
			Program.Press("Grass/Buy");
			Engine.RunFor(1f);
			Assert.Equal(gold, GameState.Instance.Gold);
		}

		[Fact]
		public void TheCoinDoublerIsSoldOnlyToItsGroup()
		{
			StartBoard(Board, "grass");
			// The doubler shows on the coins tab only for the enabled doubler group. Exit closes
			// the store between the two checks.
			ABTest.instance.SetGroup("doubler", "disabled");
			OpenStore();
			Program.Press("CoinsTab");
			Assert.DoesNotContain("Coin Doubler", Program.Show());
			Program.Press("Exit");
			Engine.RunFor(1f);

			ABTest.instance.SetGroup("doubler", "enabled");
			OpenStore();
			Program.Press("CoinsTab");
			Assert.Contains("HowMany: Coin Doubler\n", Program.Show());
		}

		[Fact]
		public void AHorizontalAreaScrollsSidewaysWithTheFinger()
		{
			StartBoard(Board, "grass");
			OpenStore();
			ScrollArea area = Object.FindObjectOfType<ScrollArea>();
			area.horizontal = true;
			Transform holder = area.VirtualWindowItemHolder.transform;
			GameObject wide = new GameObject("Wide");
			wide.AddComponent<MeshRenderer>();
			wide.transform.parent = holder;
			// The wide child gives the area content to scroll across horizontally.
			wide.transform.localScale = new Vector3(20f, 1f, 1f);
			Engine.RunFrame();
			RaycastHit hit = new RaycastHit();
			// The first call gives a starting point at the origin, and the second moves it to
			// Vector3.left. The holder must follow by -1 on x only.
			area.OnInputMove(ref hit, true);
			hit.point = Vector3.left;
			area.OnInputMove(ref hit, true);
			Engine.RunFrame();
			Assert.Equal(-1f, holder.localPosition.x, 3);
			Assert.Equal(0f, holder.localPosition.y, 3);
		}

		[Fact]
		public void ItemsAddedAfterAClearStartAtTheTopAgain()
		{
			StartBoard(Board, "grass");
			OpenStore();
			ScrollAreaConstructor list = Object.FindObjectOfType<ScrollAreaConstructor>();
			Transform item = new GameObject("Item").transform;
			// Two items are placed and the area is cleared; the next item must get the first
			// item's y again.
			float top = list.InstancePrefabIntoScrollArea(item).localPosition.y;
			list.InstancePrefabIntoScrollArea(item);
			list.ClearScrollArea();
			Assert.Equal(top, list.InstancePrefabIntoScrollArea(item).localPosition.y);
		}
	}
}
