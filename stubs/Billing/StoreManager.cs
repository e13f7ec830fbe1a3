// Stand-in for the billing service: the game's products, known by game id and by the store's
// product id. No store is reached: a purchase is answered as failed, unless a test's own call has
// made the next one pay.
using System;
using System.Collections.Generic;
using System.Linq;

public class BillingItem
{
	public string gameId;
	public string productId;
	public int priceInCents;
	public string customData;
	public bool availableInStore = true;
	public string title { get; set; }

	public string localPrice {
		get { return "$" + (priceInCents / 100) + "." + (priceInCents % 100).ToString("00"); }
	}
}

public class StoreManager
{
	public static readonly StoreManager Instance = new StoreManager();

	public readonly List<BillingItem> items = new List<BillingItem>();
	public readonly List<BillingItem> purchases = new List<BillingItem>();
	internal bool paysNextPurchase;

	public event Action<BillingItem> successEvent;
	public event Action<string> cancelledEvent;
	public event Action<string> failedEvent;

	StoreManager()
	{
		string[] products = { "unlimited:499", "allseasons:299", "autumn:99", "winter:99", "spring:99", "candy:99", "animals:199",
			"coins_2000:99:2000", "coins_5000:199:5000", "coins_10000:399:10000", "coins_25000:799:25000", "coins_50000:1499:50000", "coins_doubler:299" };
		foreach (string product in products) {
			string[] parts = product.Split(':');
			items.Add(new BillingItem { gameId = parts[0], productId = "puzzletown." + parts[0], priceInCents = int.Parse(parts[1]),
				customData = parts.Length > 2 ? parts[2] : "" });
		}
	}

	public bool IsStoreAvailable()
	{
		return true;
	}

	public BillingItem GetBillingItemFromProductId(string productId)
	{
		return items.FirstOrDefault(item => item.productId == productId);
	}

	public BillingItem GetBillingItemFromGameId(string gameId)
	{
		return items.FirstOrDefault(item => item.gameId == gameId);
	}

	public void BuyItem(BillingItem item)
	{
		purchases.Add(item);
		UnityEngine.Debug.Log("Billing: buy " + item.productId);
		if (paysNextPurchase) {
			paysNextPurchase = false;
			if (successEvent != null)
				successEvent(item);
		}
		else if (failedEvent != null)
			failedEvent("No payment service on this device");
	}
}
