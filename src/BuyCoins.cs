/*
 * Sets up one purchase button in the store and relays the store manager's results back to that
 * store. SetupCoins looks up a billing item and fills in the coin material, title and price. A
 * gameId that does not end in a digit gets the gold style. Pressing the button either opens the
 * Tapjoy offer wall or starts a purchase. The handlers subscribed in Start then close or destroy
 * the store object when the result comes in.
 */
using UnityEngine;

[AddComponentMenu("User Interfaces/Buy Coins")]
class BuyCoins : PushButton
{
	
	public string gameId = "";

	public GameObject store;
    public GameObject coinObject;
    public GameObject border;
    public WrapText textHowMany;
    public TextMesh textCost;
	public bool tapjoy = false;
	
	public GameObject contactITunes;

	public Material goldMaterial;
	public Material normalMaterial;

	private bool buying;
    
    public void SetupCoins(string gameId, Material mat)
    {
		BillingItem item = StoreManager.Instance.GetBillingItemFromGameId(gameId);
		// An unknown gameId leaves the button exactly as it was.
		if (item == null)
			return;
		if (item.availableInStore)
		{
        	SetupCoins(item.title, item.localPrice, gameId, mat);
		}
		else
		{
			SetupCoins (item.title, "Unavailable", gameId, mat);
			// The label reads "Unavailable" and the button is switched off, so DoButtonAction
			// cannot buy it.
			IsActive = false;	
		}
    }
    
    public void SetupCoins(string title, string cost, string gameId, Material mat)
    {
        coinObject.GetComponent<Renderer>().sharedMaterial = mat;
        textHowMany.text = title;
        textCost.text = cost;
        this.gameId = gameId;
        
        name = "Buy " + title;

        // perform a sloppy check; string compare with numbers is slow
        if (char.IsDigit(gameId[gameId.Length-1]))
        {
            gameObject.GetComponent<Renderer>().material = normalMaterial;
        }
        else
        {
            gameObject.GetComponent<Renderer>().material = goldMaterial;
			// Storing gold as NormalMaterial makes the PushButton base class use gold as its
			// resting look instead of switching back to the plain material.
			NormalMaterial = goldMaterial;
            // lift text up so we can still read it
            Vector3 pos = textHowMany.transform.localPosition;
            // The text is moved 0.01 units along negative local y.
            pos.y -= 0.01f;
            textHowMany.transform.localPosition = pos;
        }
    }
	
	void PurchaseSuccess(BillingItem item)
	{
		// Every BuyCoins in the store receives the success event, so only the button whose id
		// matches closes the store.
		if (gameId == item.gameId)
		{
			SlideDialog dialog = store.GetComponent(typeof(SlideDialog)) as SlideDialog;
			if (dialog == null)
				DestroyObject(store);
			else
				dialog.CloseDialog();
		}
	}
	
	private void PurchaseCancelled(string failure) {
		// buying is set only in DoButtonAction, so only the button that started the purchase
		// reacts to a cancel or failure.
		if(buying)
			DestroyObject(store);
	}

	private void PurchaseFailed(string failure) {
		if(buying)
			DestroyObject(store);
	}
	
	void Start() {
		// The events live on the StoreManager singleton. OnDestroy removes the same handlers so
		// that a destroyed button is not called later.
		StoreManager.Instance.successEvent += PurchaseSuccess;
		StoreManager.Instance.cancelledEvent += PurchaseCancelled;
		StoreManager.Instance.failedEvent += PurchaseFailed;
	}
	
	void OnDestroy() {
		StoreManager.Instance.successEvent -= PurchaseSuccess;
		StoreManager.Instance.cancelledEvent -= PurchaseCancelled;
		StoreManager.Instance.failedEvent -= PurchaseFailed;
	}

	
	public override void DoButtonAction()
	{
		// "tapjoy" is a special id with no billing item. The offer-wall open is tracked and the
		// store is destroyed.
		if ("tapjoy" == gameId)
		{
			KontagentApi.Instance.TrackCustomEvent("offerwall_open", new KontagentApi.CustomEventParams() {subtype1 = "tapjoy"}); 
			if (PhantasmBinding.IsAvailable)
				PhantasmBinding.TrackScreenOpening("tapjoy_offerwall", null);
			
			DestroyObject(store);
		}
	    else
		{
			BillingItem item = StoreManager.Instance.GetBillingItemFromGameId(gameId);
			// An id that has no billing item does nothing, and buying stays false.
			if (item != null) {
				buying = true;
				StoreManager.Instance.BuyItem(item);
			}
		}
	}
}
