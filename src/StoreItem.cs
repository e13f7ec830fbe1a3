/*
 * Fills one shop entry from the store database row at a given index: icon, remaining-count badge,
 * title and price text, and the purchase data on its BuyItem child. Each of the three
 * SetupStoreItem overloads sets the icon its own way and then hands off to
 * SetupStoreItemFromDatabase. The price shows as an enable/disable toggle for unlocked
 * decorations, as a store price or "Unavailable" for store purchases, and otherwise as a coin cost
 * or "free".
 */
using UnityEngine;

// Represents an item for sale in the shop list
// buy item component handles actually buying the item
class StoreItem : MonoBehaviour {
	public WrapText title;
	public WrapText price;
	public GameObject image;
	public GameObject coinImage;
	public Material disableButtonMaterial;
	
	public int DBIndex;
	public GamePieces.ID id = GamePieces.ID.None;

	public float spriteWidth = 14;
	public float spriteYPos = -0.48f;

	public Material material;

	public PushButton buttonObj;

	public GameObject counterObject;
	public Material[] counters;

	/// <summary>
	/// The sprite is scaled to spriteWidth and placed at height spriteYPos within the item.
	/// </summary>
	public void SetupStoreItem(int index, GamePieces.ID pieceToSell, Sprite pieceSprite, bool storeAvailable) {
		pieceSprite.ShowOnAtWidth(image.GetComponent<Renderer>(), spriteWidth);
		image.transform.localPosition = new Vector3(image.transform.localPosition.x, spriteYPos, image.transform.localPosition.z);
		SetupStoreItemFromDatabase(index, pieceToSell, storeAvailable);
	}

	public void SetupStoreItem(int index, GamePieces.ID piece, bool storeAvailable) {
		SetupStoreItem(index, piece, GameState.Instance.Skins.ResolveItemSprite(piece), storeAvailable);
	}

	/// <summary>
	/// Animal icons are scaled to 20 and moved down 0.15 so they match the bush and tree icons.
	/// </summary>
	public void SetupStoreItem(int index, GamePieces.ID piece, Material mat, bool storeAvailable) {
		image.GetComponent<Renderer>().sharedMaterial = mat;

		// Need to set to measure up against other bushes / trees
		if (piece == GamePieces.ID.ITEM_ANIMALS || piece == GamePieces.ID.ITEM_CAT ||
				piece == GamePieces.ID.ITEM_DOG || piece == GamePieces.ID.ITEM_HORSE ||
				piece == GamePieces.ID.ITEM_PIG) {
			image.transform.localScale = new Vector3(20.0f, 20.0f, 1.0f);
			image.transform.localPosition -= new Vector3(0.0f, 0.15f, 0.0f);
		}

		SetupStoreItemFromDatabase(index, piece, storeAvailable);
	}
	
	/// <summary>
	/// index must be the StoreGroupDB sub-database index used by the caller; a missing row is
	/// logged and leaves the title, price and button as they were.
	/// </summary>
	private void SetupStoreItemFromDatabase(int index, GamePieces.ID piece, bool storeAvailable) {
		id = piece;
		
		Database curDB = GameDatabase.Instance.StoreGroupDB.GetSubDB(index);
		
		if (curDB == null) {
			Debug.LogError("Unable to resolve store DB item for " + piece);
			return;
		}

		int remaining = GameState.Instance.GetNumStoreItemsRemainingID(piece);
		
		// Undo, clocktowers and decorations hide the remaining-count badge.
		if (piece == GamePieces.ID.ITEM_UNDO ||
			piece == GamePieces.ID.ITEM_UNDO_DISABLED ||
			piece == GamePieces.ID.ITEM_CLOCKTOWER ||
			piece == GamePieces.ID.ITEM_CLOCKTOWER2 ||
			GameState.Instance.IsDecoration(piece)) {
			counterObject.GetComponent<Renderer>().enabled = false;
		} else {
		
			// remaining indexes counters directly, so the remaining count must stay below
			// counters.Length.
			counterObject.GetComponent<Renderer>().material = counters[remaining];
		}

		int cost = curDB.GetIntValue("price", 0);

		// In the tutorial the bush costs at most the player's gold; with a price of 50 and 30 gold
		// it costs 30, so the purchase can go through.
		if (GameGrid.Instance.runTutorial) {
			if (piece == GamePieces.ID.ITEM_BUSH && GameState.Instance.Gold < cost) {
				cost = GameState.Instance.Gold;
			}
		}

		title.text = curDB.GetLocalizedStringValue("title");

		bool skinDecorative = false;

		// An unlocked decoration shows an enable or disable label in place of a price, and the
		// coin icon is hidden with the label moved to its position.
		if (GameState.Instance.IsDecoration(piece) && GameState.Instance.IsDecorationUnlocked(piece) ) {
			skinDecorative = true;
			if (GameState.Instance.IsDecorationEnabled(piece) ) {
				price.text = Localize.Instance.GetText("StoreDisableDecoration");
			} else {
				price.text = Localize.Instance.GetText("StoreEnableDecoration");
			}
			Vector3 pricePos = price.transform.position;
			pricePos.x = coinImage.transform.position.x;
			price.transform.position = pricePos;
			coinImage.GetComponent<Renderer>().enabled = false;
		} else if (cost != 0) {
			price.text = cost.ToString();
		} else {
			price.text = "free";
		}
		
		Vector3 titleTextPos = title.gameObject.transform.position;
		Vector3 titleTextBoundsMax = title.GetComponent<Renderer>().bounds.max;
		titleTextPos.x = titleTextBoundsMax.x;

		// The GameObject takes the localized title as its name.
		name = title.text;
		
		BuyItem buyItem = GetComponentInChildren(typeof(BuyItem)) as BuyItem;
		
		if (buyItem) {
			buyItem.createPiece = piece;
			buyItem.storeIndex = index;
			buyItem.cost = cost;
		}

		// Store purchases show the billing item's local price, or "Unavailable" with the button
		// disabled when the store is down or the item is missing or not offered. Unlocked
		// decorations skip this block so their toggle label stays.
		if (curDB.HasString("storepurchase") && !skinDecorative) {
			BillingItem billingItem = StoreManager.Instance.GetBillingItemFromGameId(curDB.GetStringValue("storepurchase"));

			if (storeAvailable && billingItem != null) {
				price.text = billingItem.localPrice;
				if (buyItem)
					buyItem.storeManagerItem = billingItem;
				if (!billingItem.availableInStore) {
					price.text = "Unavailable";
					buttonObj.IsActive = false;
				}
			} else {
				price.text = "Unavailable";
				buttonObj.IsActive = false;
			}

			if (coinImage && price) {
				Vector3 pricePos = price.transform.position;
				pricePos.x = coinImage.transform.position.x;
				price.transform.position = pricePos;
				coinImage.GetComponent<Renderer>().enabled = false;
			}
		} else {
			// Coin-priced items need moves remaining, except decorations and clocktowers, which
			// stay buyable with none.
			buttonObj.IsActive = (GameState.Instance.MovesRemaining > 0);
			
			if (GameState.Instance.IsDecoration(piece)) {
				buttonObj.IsActive = true;
			}
			
			if (piece == GamePieces.ID.ITEM_CLOCKTOWER || piece == GamePieces.ID.ITEM_CLOCKTOWER2) {
				buttonObj.IsActive = true;
			}
		}
	}
}
