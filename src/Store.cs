/*
 * Builds the in-game shop: Start localizes billing titles, turns every row of the store database
 * into a featured or decorative entry laid out in two-column grids, and adds coin packs when
 * purchases are possible. SetTab then switches among the three tabs by toggling which lists are
 * visible, saving and restoring each tab's scroll position and recording in PlayerPrefs that the
 * tab was seen, which hides its badge. During the tutorial, LateUpdate keeps a darkening overlay
 * above the store with a highlight over the bush button, and OnDestroy releases that overlay.
 * Reopen spawns a fresh copy from PrefabParent, which must already be set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

// Represents the shop list
class Store : MonoBehaviour {

	/// <summary>
	/// Member names are persisted: SetTab stores "HasOpened" plus the name in PlayerPrefs and
	/// reports name plus "Tab" to tracking, so renaming a member resets its badge and changes the
	/// tracked screen.
	/// </summary>
	public enum TabType {
		Featured,
		Decorative,
		Coins
	};

	/// <summary>
	/// Row and column step of every grid in the store (featured, decorative and coins), in world
	/// units.
	/// </summary>
	public float spaceY = 1.0f;
	public float spaceX = 1.0f;

	public GameObject featureItem;

	public GameObject coinsItem;
	public GameObject storePrefab;

	/// <summary>
	/// These three lists are filled in Start and only shown or hidden by SetTab; coinList may hold
	/// a null entry that reserves a grid cell.
	/// </summary>
	private List<StoreItem> itemList = new List<StoreItem>();
	private List<StoreItem> decorativeList = new List<StoreItem>();
	private List<BuyCoins> coinList = new List<BuyCoins>();
	
	public Material activeTabMaterial;
	public Material inactiveTabMaterial;
	
	public GameObject featuredTab;
	public GameObject coinsTab;
	public GameObject decorativeTab;

	public GameObject featureTabText;
	public GameObject coinsTabText;
	public GameObject decorativeTabText;
	
	public Material greenFont;
	public Material normalFont;
	
	public Material clockTower;
	public Material clockTower2;
	public Material crystal;
	
	public Material bot;
	
	public Material coins1;
	public Material coins2;
	public Material coins3;
	public Material coins4;
	public Material coins5;
	public Material coinDoubler;
	
	public Material tapjoy;

	public Material undo;
	public Material undoDisable;

	public Material cat;
	public Material dog;
	public Material horse;
	public Material pig;
	
	public Material animals;

	public Material allSkinsIcon;

	public bool enableFeaturedTab = true;

	public ScrollArea scrollArea;

	/// <summary>
	/// Scroll positions kept per tab; SetTab writes the outgoing tab's value and restores the
	/// incoming one.
	/// </summary>
	public float featuredTabT;
	public float decorativeTabT;
	public float coinsTabT;
	
	public GameObject spriteImage;
	
	public PushButton exitButton;
	/// <summary>
	/// Set only when the database has an item_bush row; the tutorial highlight in LateUpdate
	/// measures its collider.
	/// </summary>
	private GameObject bushObject;

	public GameObject unavailable;
	public GameObject decorativeDescription;
	public GameObject animalsDescription;
	public GameObject doublerDescription;
	/// <summary>
	/// Computed once in Start; later changes to store or network state are not seen by this
	/// instance.
	/// </summary>
	private bool lastStoreAvailable;

	/// <summary>
	/// Starts at Featured, the enum's first member, so Start's final SetTab opens that tab unless
	/// SetTab redirects it.
	/// </summary>
	private TabType activeTab;
	
	private float dialogZ;

	/// <summary>
	/// Makes the tutorial advance only once per store instance, although LateUpdate runs every
	/// frame.
	/// </summary>
	private bool hasSetupTutorial;

	/// <summary>
	/// Only a setter is public; Reopen reads it and copies it into the new instance so that
	/// instance can reopen again.
	/// </summary>
	public GameObject PrefabParent { private get; set; }

	public Store Reopen() {
		return Reopen(this.transform.position);
	}

	/// <summary>
	/// Creates a new store at pos and returns its component; this instance is left as it is.
	/// </summary>
	public Store Reopen(Vector3 pos) {
		GameObject store = Instantiate(PrefabParent, pos, Quaternion.identity);
		Store s = store.GetComponent<Store>();
		s.PrefabParent = this.PrefabParent;
		return s;
	}

	private enum BadgeVisibility {
		Shown,
		Hidden,
	};

	/// <summary>
	/// A badge stays visible until its tab has been opened once; SetTab records the opening first,
	/// so the tab being opened never shows its badge.
	/// </summary>
	private static BadgeVisibility CalculateBadgeVisibilityFor(TabType tab) {
		return HasOpenedTab(tab) ? BadgeVisibility.Hidden : BadgeVisibility.Shown;
	}

	/// <summary>
	/// The badge is an optional child named "Badge"; tabs without one only swap their tab and text
	/// materials.
	/// </summary>
	private void SetTabActive(
		GameObject tab, GameObject tabText, bool active, BadgeVisibility badgeVisibility
	) {
		tab.GetComponent<Renderer>().sharedMaterial = (
			active ? activeTabMaterial : inactiveTabMaterial);
		tabText.GetComponent<Renderer>().sharedMaterial = active ? greenFont : normalFont;
		var badge = tab.transform.Find("Badge");
		if (badge != null) {
			badge.gameObject.SetActive(badgeVisibility == BadgeVisibility.Shown);
		}
	}

	/// <summary>
	/// For example, TabType.Decorative gives the key "HasOpenedDecorative".
	/// </summary>
	private static string GetHasOpenedPrefForTab(TabType tab) {
		return "HasOpened" + tab;
	}

	/// <summary>
	/// A missing key reads as 0, so a tab never opened on this device counts as unopened.
	/// </summary>
	private static bool HasOpenedTab(TabType tab) {
		return PlayerPrefs.GetInt(GetHasOpenedPrefForTab(tab), 0) != 0;
	}

	private static void SetHasOpenedTab(TabType tab) {
		PlayerPrefs.SetInt(GetHasOpenedPrefForTab(tab), 1);
	}

	/// <summary>
	/// Steps run in a fixed order: the outgoing scroll position is saved while activeTab still
	/// names the old tab, the tab is redirected if needed, the opening is recorded before badges
	/// are computed, and content bounds are refreshed only after visibility changes.
	/// </summary>
	public void SetTab(TabType tab) {
		// Remember scroll position of the current tab
		switch (activeTab) {
			case TabType.Featured	: featuredTabT = scrollArea.T; break;
			case TabType.Decorative	: decorativeTabT = scrollArea.T; break;
			case TabType.Coins		: coinsTabT = scrollArea.T; break;
			default					: break;
		}
		
		// With the featured tab disabled, a request for it opens Coins instead.
		if (!enableFeaturedTab && tab == TabType.Featured) {
			tab = TabType.Coins;
		}
		
		// The tutorial forces Featured, overriding both the requested tab and the redirect above.
		if (GameGrid.Instance.runTutorial) {
			tab = TabType.Featured;
		}
		
		activeTab = tab;
		SetHasOpenedTab(tab);

		if (unavailable) {
			// The notice appears only on the coins tab, and only if Start found purchases
			// unavailable.
			unavailable.SetActive(tab == TabType.Coins && lastStoreAvailable == false);
		}
		decorativeDescription.SetActive(tab == TabType.Decorative);
		animalsDescription.SetActive(tab == TabType.Decorative);

		// When purchases were unavailable, Start destroys this object, so later calls see it as
		// null.
		if (doublerDescription != null) {
			doublerDescription.SetActive(tab == TabType.Coins);
		}

		SetTabActive(featuredTab, featureTabText,
			tab == TabType.Featured, CalculateBadgeVisibilityFor(TabType.Featured));
		SetTabActive(decorativeTab, decorativeTabText,
			tab == TabType.Decorative, CalculateBadgeVisibilityFor(TabType.Decorative));
		SetTabActive(coinsTab, coinsTabText,
			tab == TabType.Coins, CalculateBadgeVisibilityFor(TabType.Coins));

		// Restore scroll position of the new tab
		switch (tab) {
			case TabType.Featured	: scrollArea.T = featuredTabT;		break;
			case TabType.Decorative	: scrollArea.T = decorativeTabT;	break;
			case TabType.Coins		: scrollArea.T = coinsTabT;			break;
			default					: break;
		}
			
		// Activate run through list and activate objects
		foreach(StoreItem item in itemList) {
			if (item == null) {
				continue;
			}		
			Utils.SetObjectActive(item.gameObject, (tab == TabType.Featured), true);
		}
		foreach(StoreItem item in decorativeList) {
			if (item == null) {
				continue;
			}		
			Utils.SetObjectActive(item.gameObject, (tab == TabType.Decorative), true);
		}
		foreach (BuyCoins item in coinList) {
			if (item == null) {
				continue;
			}		
			// Coin entries are toggled one level above the BuyCoins component, since Start finds
			// BuyCoins among the children of each instantiated coin item.
			Utils.SetObjectActive(item.transform.parent.gameObject, tab == TabType.Coins, true);
		}
		
		// Need to refresh the content for the new content bounds for the new tab
		scrollArea.RefreshContentBounds();

		if (PhantasmBinding.IsAvailable) {
			// For example, opening the coins tab reports the screen "CoinsTab".
			PhantasmBinding.TrackScreenOpening("Store", tab.ToString() + "Tab");
		}
	}
	
	/// <summary>
	/// Puts the overlay back on its parent's layer, undoing the layer LateUpdate assigned, then
	/// disables it.
	/// </summary>
	void OnDestroy() {
		if (GameGrid.Instance.runTutorial) {
			DarkenScreen darkenScreen = FindObjectOfType(typeof(DarkenScreen)) as DarkenScreen;
			
			if (darkenScreen) {
				darkenScreen.gameObject.layer = darkenScreen.transform.parent.gameObject.layer;
				darkenScreen.Disable();
			}
		}
	}

	/// <summary>
	/// True only when the all-seasons flag is not owned and at least two skin pieces are still
	/// locked; with a single locked skin the bundle is hidden, since that skin is offered on its
	/// own.
	/// </summary>
	private bool IsAllSeasonsAvailableToBuy() {
		if (GameState.Instance.HasAllSeasons) {
			return false;
		}

		int numSkins = 0;
		foreach (GamePieces.ID i in Enum.GetValues(typeof(GamePieces.ID))) {
			if (GameState.Instance.IsSkin(i) && !GameState.Instance.IsDecorationUnlocked(i)) {
				++numSkins;
			}
		}

		return numSkins > 1;
	}

	void Start() {
		foreach (BillingItem item in StoreManager.Instance.items) {
			// Known game ids get fixed text keys; every other billing item is treated as a coin
			// pack whose title is formatted from its customData.
			if (item.gameId == "unlimited") {
				item.title = Localize.Instance.GetText("StoreItemClocktower2");
			} else if (item.gameId == "animals") {
				item.title = Localize.Instance.GetText("StoreItemAnimals");
			} else if (item.gameId == "winter") {
				item.title = Localize.Instance.GetText("StoreItemWinter");
			} else if (item.gameId == "spring") {
				item.title = Localize.Instance.GetText("StoreItemSpring");
			} else if (item.gameId == "autumn") {
				item.title = Localize.Instance.GetText("StoreItemAutumn");
			} else if (item.gameId == "allseasons") {
				item.title = Localize.Instance.GetText("StoreItemAllSkins");
			} else if (item.gameId == "candy") {
				item.title = Localize.Instance.GetText("StoreItemCandy");
			} else if (item.gameId == "coins_doubler") {
				item.title = Localize.Instance.GetText("StoreItemCoinDoubler");
			} else {
				item.title = Localize.Instance.FormatText("StoreItemCoins", item.customData);
			}
		}

		Database database = GameDatabase.Instance.StoreGroupDB;

		if (GameGrid.Instance.runTutorial) {
			exitButton.IsActive = false;
		}

		// Descriptions move into the scrolling holder so they scroll with the items positioned
		// relative to them.
		decorativeDescription.transform.parent = scrollArea.VirtualWindowItemHolder.transform;
		animalsDescription.transform.parent = decorativeDescription.transform.parent;
		doublerDescription.transform.parent = decorativeDescription.transform.parent;

		int numItems = database.GetNumSubDB();
		
		itemList = new List<StoreItem>();
		decorativeList = new List<StoreItem>();
		
		// Featured and coin grids start at the top-left corner of the scroll area's collider.
		float startX = scrollArea.GetComponent<Collider>().bounds.min.x;
		float startY = scrollArea.GetComponent<Collider>().bounds.max.y;
		
		float x = startX;
		float y = startY;

		float decorativeX = startX;
		// The decorative grid starts just below the bottom edge of the decorative description.
		float decorativeY = decorativeDescription.GetComponent<Renderer>().bounds.min.y;
		bool foundAnimals = false;

		// On platforms other than Android IsNetworkConnected always returns true, so this depends
		// only on the store manager there.
		lastStoreAvailable = StoreManager.Instance.IsStoreAvailable() && IsNetworkConnected;

		// The loop index i is passed to SetupStoreItem, which looks up the same sub-database by
		// it, so skipped rows do not shift later entries.
		for (int i = 0; i < numItems; i++) {
			Database curDB = database.GetSubDB(i);

			// Rows are skipped when the player already owns what they sell: clocktowers with
			// unlimited moves, the all-skins bundle when IsAllSeasonsAvailableToBuy is false, and
			// the animals pack with all animals.
			if ((curDB.DBName.ToLower() == "item_clocktower2" ||
					curDB.DBName.ToLower() == "item_clocktower" ) &&
					GameState.Instance.HasUnlimitedMoves) {
				continue;
			} else if (curDB.DBName.ToLower() == "skin_all_iap" &&
					!IsAllSeasonsAvailableToBuy()) {
				continue;
			} else if (curDB.DBName.ToLower() == "item_animals" &&
					GameState.Instance.HasAllAnimals) {
				continue;
			}

			string skinPieceStr = curDB.GetStringValue("skin_piece");
			bool skinAvail = (skinPieceStr != String.Empty);
			GamePieces.ID skinPiece = GamePieces.ID.None;
			// Skin rows that are bought through the store are dropped once unlocked; other skin
			// rows start a new decorative row if the current one is half filled.
			if (skinAvail) {
				skinPiece = (GamePieces.ID)Enum.Parse(typeof(GamePieces.ID), skinPieceStr);
				bool isIAP = (curDB.GetStringValue("storepurchase") != String.Empty);
				if (isIAP) {
					if (GameState.Instance.IsDecorationUnlocked(skinPiece)) {
						continue;
					}
				} else {
					if (decorativeX != startX) {
						decorativeX = startX;
						decorativeY -= spaceY;
					}
				}
			}


			GameObject item = Instantiate(featureItem, Vector3.zero, Quaternion.identity);

			item.transform.parent = scrollArea.VirtualWindowItemHolder.transform;
			
			StoreItem storeItem = item.GetComponent(typeof(StoreItem)) as StoreItem;
			BuyItem buyItem = item.GetComponentInChildren(typeof(BuyItem)) as BuyItem;

			// The buy component needs the store object; an item without one is logged and still
			// laid out.
			if (buyItem) {
				buyItem.store = gameObject;
			} else {
				Debug.LogError("Unable to find buy item");
			}

			bool isAnimal = false;
			// Maps each lowercase database name to a piece ID and icon. Animal rows are flagged so
			// the decorative layout can start the animals section; item_remove_unlimited reuses
			// the CLOCKTOWER2 ID and icon; undo switches to its disabled variant when the grid
			// cannot undo.
			switch (curDB.DBName.ToLower()) {
				case "item_animals" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_ANIMALS, animals, lastStoreAvailable);
					isAnimal = true;
					break;
				
				case "item_cat" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_CAT, cat, lastStoreAvailable);
					isAnimal = true;
					break;
					
				case "item_dog" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_DOG, dog, lastStoreAvailable);
					isAnimal = true;
					break;
					
				case "item_horse" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_HORSE, horse, lastStoreAvailable);
					isAnimal = true;
					break;
				
				case "item_pig" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_PIG, pig, lastStoreAvailable);
					isAnimal = true;
					break;

				case "item_clocktower" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_CLOCKTOWER, clockTower, lastStoreAvailable);
					break;
					
				case "item_undo" :
					if (GameGrid.Instance.CanUndo) {
						storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_UNDO, undo, lastStoreAvailable);
					} else {
						storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_UNDO_DISABLED, undoDisable, lastStoreAvailable);
					}
					break;
				
				case "item_clocktower2" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_CLOCKTOWER2, clockTower2, lastStoreAvailable);				
					break;
			
				case "item_crystal" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_CRYSTAL, crystal, lastStoreAvailable);				
					break;
					
				case "item_bush" :
					// Bush, grass and tree use the sprite overload, which resolves their sprite
					// from the current skins.
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_BUSH, lastStoreAvailable);
					bushObject = storeItem.buttonObj.gameObject;
					
					// Need to give this bush the special anchor for the highlight collider
					GameObject anchor = new GameObject("Anchor Socket Store2");
					anchor.transform.parent = bushObject.transform;
					anchor.transform.localPosition = Vector3.zero;
					break;
				
				case "item_grass" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_GRASS, lastStoreAvailable);
					break;
				
				case "item_tree" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_TREE, lastStoreAvailable);
					break;
								
				case "item_bomb" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_BOMB, bot, lastStoreAvailable);
					break;
				
				case "item_remove_unlimited" : 
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_CLOCKTOWER2, clockTower2, lastStoreAvailable);
					break;
				
				case "item_castle" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_CASTLE,
						GameState.Instance.ResolveMaterial(GamePieces.ID.ITEM_CASTLE), lastStoreAvailable);
					break;
					
				case "item_church" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_CHURCH,
						GameState.Instance.ResolveMaterial(GamePieces.ID.ITEM_CHURCH), lastStoreAvailable);
					break;

				case "item_bear" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_BEAR,
						GameState.Instance.ResolveMaterial(GamePieces.ID.ITEM_BEAR), lastStoreAvailable);
					break;

				case "item_rock" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_ROCK,
						GameState.Instance.ResolveMaterial(GamePieces.ID.ITEM_ROCK), lastStoreAvailable);
					break;
						
				case "item_hut" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_HUT,
						GameState.Instance.ResolveMaterial(GamePieces.ID.ITEM_HUT), lastStoreAvailable);
					break;

				case "item_house" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_HOUSE,
						GameState.Instance.ResolveMaterial(GamePieces.ID.ITEM_HOUSE), lastStoreAvailable);
					break;		
					
				case "item_mansion" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_MANSION,
						GameState.Instance.ResolveMaterial(GamePieces.ID.ITEM_MANSION), lastStoreAvailable);
					break;		
					
				case "item_ninja" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_NINJA,
						GameState.Instance.ResolveMaterial(GamePieces.ID.ITEM_NINJA), lastStoreAvailable);
					break;	
				
				case "item_cathedral" :
					storeItem.SetupStoreItem(i, GamePieces.ID.ITEM_CATHEDRAL,
						GameState.Instance.ResolveMaterial(GamePieces.ID.ITEM_CATHEDRAL), lastStoreAvailable);
					break;	

				case "skin_all_iap" :
					storeItem.SetupStoreItem(i, GamePieces.ID.SKIN_ALLSEASONS, allSkinsIcon, lastStoreAvailable);
					break;

				// Unlisted rows are either skins, using their store material, or pieces found by
				// database name whose material follows the season table.
				default:
					if (skinAvail) {
						storeItem.SetupStoreItem(i, skinPiece, GameState.Instance.Skins.GetStoreMaterial(skinPiece), lastStoreAvailable);
					} else {
						// Set the color based on the material table in the state 
						// that changes based on seasons
						GamePieces.ID piece = GamePieces.FindIDFromName(curDB.DBName);
						storeItem.SetupStoreItem(i, piece,
							GameState.Instance.ResolveMaterial(piece), lastStoreAvailable);
					}

					break;
			}

			// Rows marked decorative use a second two-column grid. The first animal row closes any
			// half row, moves the animals description 0.2 below the current row and restarts the
			// grid under that description's bottom edge.
			if (curDB.GetIntValue("decorative", 0) == 1) {
				if (isAnimal && !foundAnimals) {
					foundAnimals = true;
					if (decorativeX != startX) {
						decorativeX = startX;
						decorativeY -= spaceY;
					}
					Vector3 animalsDescriptionPosition = animalsDescription.transform.position;
					animalsDescriptionPosition.y = decorativeY - 0.2f;
					animalsDescription.transform.position = animalsDescriptionPosition;
					decorativeX = startX;

					decorativeY = animalsDescription.GetComponent<Renderer>().bounds.min.y;
				}

				storeItem.transform.position = new Vector3(decorativeX, decorativeY, -1.7f);

				// Columns alternate: an item at startX moves x one step right; an item in the
				// second column returns x to startX and moves down one row.
				if (decorativeX == startX) {
					decorativeX += spaceX;
				} else {
					decorativeX = startX;
					decorativeY -= spaceY;
				}

				decorativeList.Add(storeItem);
			} else {
				// The featured count before adding decides the wrap: item 0 sits at (startX,
				// startY) and x moves right; item 1 sits one step right and, with a count of 1,
				// sends x back to startX one row lower.
				storeItem.transform.position = new Vector3(x, y, -1.7f);
			
				x += spaceX;
				
				// Flip on modulo
				if (itemList.Count % 2 == 1) {
					x = startX;
					y -= spaceY;
				}
			
				itemList.Add(storeItem);
			}
		}

		coinList = new List<BuyCoins>();

		// Coin packs restart at the top-left corner, since only one tab's grid is visible at a
		// time.
		if (lastStoreAvailable == true) {
			x = startX;
			y = startY;

			// Each pack takes the next material in order, so the five calls use coins1 to coins5.
			Material[] coinMaterials = {
				coins1, coins2, coins3, coins4, coins5
			};

			int nextMaterialIndex = 0;
			AddCoinButton(coinMaterials[nextMaterialIndex++], "coins_2000",
				startX, ref x, ref y);
			AddCoinButton(coinMaterials[nextMaterialIndex++], "coins_5000",
				startX, ref x, ref y);
			AddCoinButton(coinMaterials[nextMaterialIndex++], "coins_10000",
				startX, ref x, ref y);
			AddCoinButton(coinMaterials[nextMaterialIndex++], "coins_25000",
				startX, ref x, ref y);
			AddCoinButton(coinMaterials[nextMaterialIndex++], "coins_50000",
				startX, ref x, ref y);

			// The doubler is offered only to the "enabled" test group and only while the doubler
			// is not already active.
			bool showDoubler = (ABTest.instance.GetGroup("doubler") == "enabled") && !GameState.IsCoinDoublerEnabled;
			doublerDescription.SetActive(showDoubler);
			if (showDoubler) {
				Bounds doublerBounds = doublerDescription.GetComponent<Renderer>().bounds;

				// After five packs the free cell is the right column of the third row; the
				// description is centered on that cell and then shifted by its own extents.
				Vector3 doublerItemPosition = new Vector3(x, y, -1.7f) + new Vector3(spaceX * 0.5f, -spaceY * 0.5f, 0.0f);
				Vector3 doublerTextPosition = doublerItemPosition + new Vector3(-doublerBounds.extents.x, doublerBounds.extents.y);

				doublerDescription.transform.position = doublerTextPosition;
				// The null entry makes the next Step count 6 and wrap, so the doubler button lands
				// in the left column of the next row.
				coinList.Add(null);
				Step(startX, ref x, ref y);
				Transform doublerTransform = AddCoinButton(coinDoubler, "coins_doubler", startX, ref x, ref y);

				var language = Localize.Instance.CurrentLanguage;
				var isFauxItalicLanguage = (language == "ru-RU" || language == "nl-NL" || language == "es-MX");
				// The listed languages shrink the doubler text to 0.7 of its size, the rest to
				// 0.9.
				float menuDescriptionScale = isFauxItalicLanguage ? 0.7f : 0.9f;
				WrapText doublerItemText = doublerTransform.GetComponentInChildren<WrapText>();
				TextMesh doublerItemTextMesh = doublerItemText.GetComponent<TextMesh>();
				doublerItemTextMesh.characterSize *= menuDescriptionScale;
			}
		} else {
			// Without purchases no coin items exist and the doubler description is removed.
			Destroy(doublerDescription);
		}

		// Called last so visibility applies to every list built above.
		SetTab(activeTab);
	}

	/// <summary>
	/// Reads coinList after the caller's add, so odd counts move right and even counts wrap: the
	/// first pack moves x to the second column and the second returns it to startX one row down.
	/// </summary>
	private void Step(float startX, ref float x, ref float y) {
		x += spaceX;

		// Flip on modulo
		if (coinList.Count % 2 == 0) {
			x = startX;
			y -= spaceY;
		}
	}
	
	/// <summary>
	/// Places one coin item at the current cell, registers it in coinList, advances the cell and
	/// returns the item's root so the caller can adjust its text.
	/// </summary>
	private Transform AddCoinButton(Material material, string id,
		float startX, ref float x, ref float y) {
		Vector3 position = new Vector3(x, y, -1.7f);
		
		GameObject coins = Instantiate(coinsItem, position, Quaternion.identity);

		coins.transform.parent = scrollArea.VirtualWindowItemHolder.transform;

		BuyCoins buyCoins = coins.GetComponentInChildren(typeof(BuyCoins)) as BuyCoins;
		
		buyCoins.store = gameObject;
		buyCoins.SetupCoins(id, material);
		coinList.Add(buyCoins);
		
		Step(startX, ref x, ref y);

		return coins.transform;
	}
	
	/// <summary>
	/// Same placement as AddCoinButton, but with a localized title, an empty second text and the
	/// "tapjoy" id and material.
	/// </summary>
	private void AddTapjoyButton(float startX, ref float x, ref float y) {
		Vector3 position = new Vector3(x, y, -1.7f);
		
		GameObject coins = Instantiate(coinsItem, position, Quaternion.identity);

		coins.transform.parent = scrollArea.VirtualWindowItemHolder.transform;

		BuyCoins buyCoins = coins.GetComponentInChildren(typeof(BuyCoins)) as BuyCoins;
		
		buyCoins.store = gameObject;
		buyCoins.SetupCoins(Localize.Instance.GetText("StoreItemTapjoy"), String.Empty, "tapjoy", tapjoy);
		coinList.Add(buyCoins);
		
		Step(startX, ref x, ref y);
	}
	
	void LateUpdate() {
		if (GameGrid.Instance.runTutorial) {
			// Get Highlight
			DarkenScreen darkenScreen = FindObjectOfType(typeof(DarkenScreen)) as DarkenScreen;
			
			if (darkenScreen) {
				Vector3 pos = darkenScreen.transform.position;
				// 0.75 in front of the store on z, so the overlay sits above the black mask.
				pos.z = transform.position.z - 0.75f; // Move it up so it is on top of black mask
				darkenScreen.transform.position = pos;
				// Two layers above the store's own layer.
				darkenScreen.gameObject.layer = gameObject.layer + 2;
				
				// Get world space bounds of the bush button
				Vector3 min = bushObject.GetComponent<Collider>().bounds.min;
				Vector3 max = bushObject.GetComponent<Collider>().bounds.max;
				
				// Project bounds to the scrolling area screen space
				min = scrollArea.virtualWindowCamera.WorldToScreenPoint(min);
				max = scrollArea.virtualWindowCamera.WorldToScreenPoint(max);
				
				// Unproject from the scrolling area screen to the world
				min = scrollArea.masterCamera.ScreenToWorldPoint(min);
				max = scrollArea.masterCamera.ScreenToWorldPoint(max);
				
				// Set highlight
				darkenScreen.SetupHighlightWorldSpace(min.x, min.y, max.x - min.x, max.y - min.y);
			}
			
			// The tutorial advances after the highlight has been placed once.
			if (!hasSetupTutorial) {
				hasSetupTutorial = true;
				GameGrid.Instance.IncrementTutorialWithWait();
			}
		}
	}

	public static bool IsNetworkConnected {
		get {
			// On Android the check is a static Java call through a plugin; the using block
			// disposes the Java class handle after the call.
			if (Application.platform == RuntimePlatform.Android) {
				using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.veldenia.AndroidUtilPlugin")) {
					if (pluginClass != null) {
						return pluginClass.CallStatic<bool>("isNetworkConnected");
					}
				}
			}
			
			return true;
		}
	}
}
