/*
 * Starts BoomTown. The button applies the perk choices from its PerkToggleController and charges
 * their cost in gold, then calls StartBoomTown with the settings SelectMap left in the static
 * fields. StartBoomTown is also called directly by SelectMap. It stores the mode in GameState,
 * creates an "init" save when none exists and loads the GameBoard scene.
 */
using UnityEngine;

public class StartBoomTownButton : PushButton {
    public PerkToggleController controller;
    /// <summary>
    /// Written by SelectMap before it opens the perk dialog; these keep their values until written
    /// again.
    /// </summary>
    public static Multiplayer s_incomingMultiplayer;
    public static bool s_isIgniteEvent;
    public static string s_igniteEventId = string.Empty;

    public override void DoButtonAction() {
        this.controller.gameStarted = true;

        GameState.Instance.Gold -= this.controller.SelectedPerkCost;
        // The same cost is both taken from Gold and stored in GameState.
        GameState.Instance.boomtownPerkCost = this.controller.SelectedPerkCost;

        GameState.Instance.boomTownPerkExtraTime = this.controller.extraTimeToggle.selected;
        GameState.Instance.boomTownPerkExtraCrystals = this.controller.extraCrystalsToggle.selected;
        GameState.Instance.boomTownPerkFewerBears = this.controller.fewerBearsToggle.selected;
        GameState.Instance.boomTownPerkNoBushes = this.controller.noBushesToggle.selected;


        GameAudio.PlaySoundFX(AudioMgr.ID.TT_UI_BASIC_CLICK_01, 1f);

        StartBoomTownButton.StartBoomTown(StartBoomTownButton.s_incomingMultiplayer, StartBoomTownButton.s_isIgniteEvent, StartBoomTownButton.s_igniteEventId);
        base.DoButtonAction();
    }

    public static void StartBoomTown(Multiplayer multiplayerRequest, bool isIgniteEvent, string igniteEventId) {
        GameState.IsTutorialDone = true;

        // The trial unlock time is reset in every case except multiplayer without ads allowed.
        bool limitedBoomTownCurrency = multiplayerRequest == Multiplayer.Enabled && !FuelSDKTripleTownIntegration.IsAdsAllowed;
        if (!limitedBoomTownCurrency) {
            GameState.Instance.ResetBoomTownTrialUnlockTime(igniteEventId);
        }

        GameGrid.PlayStyle style = GameGrid.PlayStyle.BoomTown;
        GameState.Instance.SavedMultiplayerFlag = multiplayerRequest;
        GameState.Instance.SavedPlayStyle = style;
        GameState.Instance.IsIgniteEvent = isIgniteEvent;
        GameState.Instance.IgniteEventId = igniteEventId;


        if (!GameState.Instance.IsSaveGamePresentForStyle(style, multiplayerRequest, isIgniteEvent, igniteEventId)) {
            GameState.Instance.StoreSaveGame(style, multiplayerRequest, isIgniteEvent, igniteEventId, "init");
        }

        Application.LoadLevel("GameBoard");
    }
}
