// Stand-in for the regional publisher's SDK: no store or page is reached. Purchases answer unpaid
// unless a test's own call has made the next one pay; a paid purchase is kept where the game reads
// it (relives in "TripleTown_ReLive", unlimited turns in "UnlimitedMoves"). The pages it would open
// are printed.
using UnityEngine;

public static class SkyNet
{
	public enum ReliveState { None, Alive }

	public static ReliveState currentReliveState { get; set; }
	internal static bool paysNextPurchase;

	public static void PurchaseTT_UnLimitTurns()
	{
		if (Paid("unlimited turns"))
			PlayerPrefs.SetInt("UnlimitedMoves", 1);
	}

	public static void PurchaseReLive()
	{
		if (Paid("relive"))
			PlayerPrefs.SetInt("TripleTown_ReLive", PlayerPrefs.GetInt("TripleTown_ReLive", 0) + 1);
	}

	static bool Paid(string item)
	{
		bool paid = paysNextPurchase;
		paysNextPurchase = false;
		Debug.Log("SkyNet: purchase of " + item + (paid ? " paid" : " not paid"));
		return paid;
	}

	public static void ViewMoreGames()
	{
		Debug.Log("SkyNet: more games page");
	}

	public static void ShowAboutUs()
	{
		Debug.Log("SkyNet: about us page");
	}
}
