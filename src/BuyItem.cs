using UnityEngine;

/// <summary>
/// The buy button of a store item. A paid item goes to the billing service, which grants it once
/// paid. An owned decoration is turned on or off. Anything else costs coins and must have some left
/// to sell in this game: undo takes the last move back, the clock tower adds ClockTowerTurns turns,
/// a decoration is unlocked, and a piece becomes the next piece, which undo can take back. The
/// store closes after a purchase; without the coins the press does nothing.
/// </summary>
public class BuyItem : PushButton
{
	const int ClockTowerTurns = 100;

	public GamePieces.ID createPiece;
	public int storeIndex;
	public int cost;
	public BillingItem storeManagerItem;
	public GameObject store;

	public override void DoButtonAction()
	{
		GameState state = GameState.Instance;
		if (storeManagerItem != null) {
			if (PhantasmBinding.IsAvailable)
				PhantasmBinding.TrackAttemptedIAP(storeManagerItem.gameId, storeManagerItem.productId, storeManagerItem.priceInCents);
			StoreManager.Instance.BuyItem(storeManagerItem);
		}
		else if (state.IsDecoration(createPiece) && state.IsDecorationUnlocked(createPiece)) {
			state.SetDecorationEnabled(createPiece, !state.IsDecorationEnabled(createPiece));
			SlideDialog.Close(store, null);
		}
		else if (state.Gold < cost || (!state.IsDecoration(createPiece) && state.GetNumStoreItemsRemainingID(createPiece) <= 0)) {
			GameAudio.PlaySoundFX(AudioMgr.ID.TT_UI_CLICK_ILLEGAL);
			return;
		}
		else {
			state.Gold -= cost;
			if (PhantasmBinding.IsAvailable)
				PhantasmBinding.TrackEconomyTransaction(createPiece.ToString(), cost);
			Grant(state);
			SlideDialog.Close(store, null);
		}
		base.DoButtonAction();
	}

	void Grant(GameState state)
	{
		GameGrid grid = GameGrid.Instance;
		if (state.IsDecoration(createPiece)) {
			state.UnlockDecoration(createPiece);
			return;
		}
		state.CountStorePurchase(createPiece);
		if (createPiece == GamePieces.ID.ITEM_UNDO)
			grid.UndoMove();
		else if (createPiece == GamePieces.ID.ITEM_CLOCKTOWER)
			state.MovesRemaining += ClockTowerTurns;
		else {
			GameItem item = GameItem.CreateItem(createPiece);
			grid.PushPieceAndReplaceNextItem(item);
			grid.RecordPurchase(item);
			grid.SaveGame(false);
		}
	}
}
