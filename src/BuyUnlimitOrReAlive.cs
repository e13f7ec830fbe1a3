/*
 * Handles a store button press: depending on buyType it requests an unlimited-turns purchase,
 * requests a revive purchase, or spends a revive already held. It then destroys the store object,
 * plays a click and runs the base button action.
 */
using System;

public class BuyUnlimitOrReAlive : PushButton
{
    public enum BuyType {
        None,
        Unlimit,
        ReAlive,
        Use
    }

    public UnityEngine.GameObject store;
    public BuyType buyType = BuyType.None;

    public override void DoButtonAction()
    {
        if (buyType.Equals(BuyType.Unlimit)) {
            SkyNet.PurchaseTT_UnLimitTurns();
            UnityEngine.Debug.LogError("To Buy Unlimited!");
        } else if (buyType.Equals(BuyType.ReAlive)) {
            SkyNet.PurchaseReLive();
            // Records on the grid that a revive purchase was requested.
            GameGrid.Instance.isPurchaseAlive = true;
            UnityEngine.Debug.LogError("To Buy ReLive");
        } else if (buyType.Equals(BuyType.Use)) {
            int reliveCount = GameState.Instance.aliveCount;
            // With zero revives left, Use does nothing here, but the store is still destroyed
            // below.
            if (reliveCount > 0) {
                UnityEngine.Debug.LogError("To Use ReLive");
                GameGrid.Instance.ReAliveGame();
                SkyNet.currentReliveState = SkyNet.ReliveState.Alive;
            }
        }
        // Runs for every buyType, None included.
        UnityEngine.Object.DestroyObject(store);
        GameAudio.PlaySoundFX(AudioMgr.ID.TT_UI_BASIC_CLICK_01);
        base.DoButtonAction();
    }
}
