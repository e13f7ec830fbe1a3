// Stand-in for the billing service: the game's products, known by game id and by the store's
// product id. No store is reached.
using System.Collections.Generic;
using System.Linq;

public class BillingItem
{
	public string gameId;
	public string productId;
	public int priceInCents;
}

public class StoreManager
{
	public static readonly StoreManager Instance = new StoreManager();

	public readonly List<BillingItem> items = new List<BillingItem>();

	StoreManager()
	{
		string[] products = { "unlimited:499", "allseasons:299", "autumn:99", "winter:99", "spring:99", "candy:99", "animals:199",
			"coins_2000:99", "coins_5000:199", "coins_10000:399", "coins_25000:799", "coins_50000:1499", "coins_doubler:299" };
		foreach (string product in products) {
			string[] parts = product.Split(':');
			items.Add(new BillingItem { gameId = parts[0], productId = "puzzletown." + parts[0], priceInCents = int.Parse(parts[1]) });
		}
	}

	public BillingItem GetBillingItemFromProductId(string productId)
	{
		return items.FirstOrDefault(item => item.productId == productId);
	}
}
