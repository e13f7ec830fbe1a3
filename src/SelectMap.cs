/*
 * Map selection button that either shows a locked dialog or starts a game mode, in some cases only
 * after a launch callback. Refresh sets the description, lock state, icon material and badge from
 * GameState; it runs on initialization and on every unlimited moves change. DoGameStart picks
 * between continuing a save, a first-time description or instructions dialog, a perk dialog, or
 * StartGameMode, which writes the mode into GameState and loads the GameBoard scene. A forced map
 * presses itself from Update, and one that lands on the locked dialog stores its name in a static
 * so a later instance with that name presses itself in Start.
 */
using System;
using UnityEngine;
using VeldeNia.TripleTown;

public class SelectMap : PushButton
{
	public GameGrid.PlayStyle style;
	public LocalizeText description;
	public GameObject icon;	
	public GameObject badge;
	public Material locked;
    public Material timeAttackMaterial = null;
	public SlideDialog closeDialog;
	public GameObject openDialog;	
	public GameObject openDialogLocked;
	protected Material originalMaterial;
	private string originalDescription;
	private bool isLocked = false;

    public bool bootIntoPropeller = false;
    protected bool isIgniteEvent = false;
    private bool isForced = false;
    protected string igniteEventId = string.Empty;
		
	/// <summary>
	/// Multiplayer is requested exactly when bootIntoPropeller is set, and the same value selects
	/// the save slot checked in Refresh and DoGameStart.
	/// </summary>
	private Multiplayer IsMultiplayerDesired
	{
		get
		{
			return (bootIntoPropeller) ? Multiplayer.Enabled : Multiplayer.Disabled;
		}
	}

    /// <summary>
    /// Holds the object name of a forced map whose press ended in the locked dialog. Start consumes
    /// it, and WipeGlobalForcedMap clears it without any press.
    /// </summary>
    private static string s_globalForcedMap = null;

    public static void WipeGlobalForcedMap()
    {
        s_globalForcedMap = null;
    }

    private void ForceSelect(Func<SelectMap, bool> isForcedTest)
    {
        if (isForcedTest(this))
            this.isForced = true;
    }

    public override void Start()
    {
        base.Start();
        // InitializeButtonState sets the object name to the style name, so a match means a button
        // for the same style. Clearing the static keeps a second instance from matching.
        if (SelectMap.s_globalForcedMap == this.gameObject.name)
        {
            this.isForced = true;
            s_globalForcedMap = null;
        }
    }

    /// <summary>
    /// Runs the forced press once, on the next Update. isForced is cleared only after
    /// DoButtonAction, so ShowLockedDialog can still see it and record the map.
    /// </summary>
    private void UpdateForced()
    {
        if (isForced)
        {
            DoButtonAction();
            isForced = false;
        }
    }
    private void Update()
    {
        this.UpdateForced();
    }

	public override void DoButtonAction()
    {
		//If level is locked, return out of function
	    if (this.isLocked)
		{
			// A locked map without openDialogLocked does nothing, and base.DoButtonAction is
			// skipped as well.
			if (openDialogLocked)
			{
				this.ShowLockedDialog();
			}
			return;
		}

        // With the flag set, the game starts only inside the LaunchThen callback.
        // base.DoButtonAction runs straight away on both paths.
        if (this.bootIntoPropeller)
        {
            FuelSDKTripleTownIntegration.LaunchThen(() =>
            {
                this.DoGameStart();
            });
        }
        else
        {
            this.DoGameStart();
        }

        base.DoButtonAction();
	}
	
	private void ShowLockedDialog()
    {
		if (closeDialog)
		{
			closeDialog.CloseDialog();
		}
		
		Instantiate(openDialogLocked);

        // Only a forced press is remembered, so an ordinary tap on a locked map never triggers a
        // later self-press.
        if (this.isForced)
        {
            s_globalForcedMap = this.gameObject.name;
        }
	}

	private void DoGameStart()
    {
        if (PhantasmBinding.IsAvailable)
        {
            PhantasmBinding.TrackOpenGameClick(this.style.ToString(), this.IsMultiplayerDesired == Multiplayer.Enabled);
        }

        bool gamePresentForUser = GameState.Instance.IsSaveGamePresentForStyle(this.style, this.IsMultiplayerDesired, this.isIgniteEvent, this.igniteEventId);

        // For BoomTown with no save, multiplayer requested and a locked dialog set, the locked
        // dialog replaces the start when ads are allowed and BoomTown is locked; otherwise the
        // flow continues.
        if (!gamePresentForUser && this.style == GameGrid.PlayStyle.BoomTown && this.bootIntoPropeller && this.openDialogLocked != null)
        {
            bool userHasAccessToHardcurrency = FuelSDKTripleTownIntegration.IsAdsAllowed && this.bootIntoPropeller && GameState.Instance.IsBoomTownLocked;
            if (userHasAccessToHardcurrency)
            {
                this.ShowLockedDialog();
                return;
            }
        }

		if(!gamePresentForUser)
		{
            // These statics carry the mode settings to StartBoomTownButton, which reads them when
            // the perk dialog's start button is pressed.
            bool traditionalPerkDialogDefined = (openDialog != null);

            if (traditionalPerkDialogDefined)
            {
                StartBoomTownButton.s_incomingMultiplayer = IsMultiplayerDesired;
                StartBoomTownButton.s_isIgniteEvent = isIgniteEvent;
                StartBoomTownButton.s_igniteEventId = igniteEventId;
            }


			if (closeDialog)
			{
				closeDialog.CloseDialog();
			}
			// First play of this mode only. An event id shows that event's first-time description,
			// with StartGameMode as its callback; otherwise a localized text keyed as the style
			// name plus "Instructions", such as "BoomTownInstructions", is shown if it exists.
			if (!GameState.Instance.GetHasEverPlayedMode(style, igniteEventId))
            {
                if (!string.IsNullOrEmpty(igniteEventId)) {
                    FuelSDKTripleTownIntegration.ShowIgniteEventFirstTimeDescriptionUI(igniteEventId, openDialog, () => { SelectMap.StartGameMode(style, IsMultiplayerDesired, isIgniteEvent, igniteEventId);});
                    return;
                }

				String instructionsString = style.ToString() + "Instructions";
				if(Localize.Instance.HasText(instructionsString))
                {
                    DialogBox dialog = Instantiate(UICreator.Instance.dialogPrefab).GetComponent<DialogBox>();
                    dialog.enableFade = false;
                    dialog.gameObject.AddComponent<SlideDialog>();
                    dialog.buttonText.TextID = "BoomTownInstructionsButton";
                    // With a perk dialog, the instructions button opens it through ExitStore;
                    // without one, pressing it starts the mode directly.
                    if (traditionalPerkDialogDefined)
					{
                        dialog.button.GetComponent<ExitStore>().openDialog = openDialog;
					}
					else
					{
                        dialog.button.GetComponent<PushButton>().OnButtonPress += () => { SelectMap.StartGameMode(style, IsMultiplayerDesired, isIgniteEvent, igniteEventId); };
					}   
                    dialog.CreateStandardDialog(null, Localize.Instance.GetText(instructionsString), originalMaterial, true);

                    if (PhantasmBinding.IsAvailable)
                    {
                        PhantasmBinding.TrackMiscellaneousEvent("mini_dialog_popup", instructionsString, null);
                    }
                    return;
				}
			}
            // Reached when the mode was played before or has no instructions text. The perk dialog
            // then takes over starting the game.
            if (traditionalPerkDialogDefined)
            {
                Instantiate(openDialog);
                return;
            }
		}
		// Reached when a save exists, or when no save exists and none of the dialogs above
		// applied.
		SelectMap.StartGameMode(style, IsMultiplayerDesired, isIgniteEvent, igniteEventId);

	}
	
	public override void InitializeButtonState()
	{
        // OnDestroy removes this same handler. originalDescription and originalMaterial are
        // captured before the first Refresh because Refresh falls back to them.
        GameState.Instance.UnlimitedMovesChanged += Refresh;
		gameObject.name = style.ToString();
        if (description)
        {
            this.originalDescription = description.TextID;
        }
        if (icon) {
            this.originalMaterial = this.icon.GetComponent<Renderer>().material;
        }
		Refresh();
		
		base.InitializeButtonState();
	}

    public void OnDestroy()
    {
        GameState.Instance.UnlimitedMovesChanged -= Refresh;
    }

	public void Refresh()
	{
		// Ignite event buttons return here, so they keep their text and icon and are never locked.
		isLocked = false;

        if (isIgniteEvent)
            return;

        // Without unlimited moves: Tiny shows the remaining moves, and BoomTown shows continue,
        // trial or unlock, locking only in single player. Tutorial is left unchanged, and every
        // other style is locked. Multiplayer BoomTown without a save keeps its current text.
        if (GameState.Instance.HasUnlimitedMoves == false)
        {
            if (style == GameGrid.PlayStyle.Tiny)
            {
                description.GetComponent<WrapText>().text =
                    Localize.Instance.FormatText("MapSelectTurnsRemaining", GameState.Instance.MovesRemaining);
            }
            else if (style == GameGrid.PlayStyle.BoomTown)
            {
                bool bootingSingleplayer = (bootIntoPropeller == false);

			    if (GameState.Instance.IsSaveGamePresentForStyle(style, IsMultiplayerDesired, this.isIgniteEvent, this.igniteEventId))
			    {
				    description.TextID = "MapSelectContinue";
			    }
			    else if (bootingSingleplayer)
			    {
				    if(GameState.Instance.IsBoomTownLocked == false)
				    {
					    description.TextID = "MapSelectTrial";
				    }
				    else
				    {
					    description.TextID = "MapSelectUnlockBoomTown";
					    isLocked = true;
				    }
			    }
            }
            else if (style != GameGrid.PlayStyle.Tutorial)
            {
                isLocked = true;
                description.TextID = "MapSelectUnlock";
            }
		}
		else
        {
            //If a save game is present for the style selected... display 'continue'
            if (GameState.Instance.IsSaveGamePresentForStyle(this.style, this.IsMultiplayerDesired, this.isIgniteEvent, this.igniteEventId))
            {
                description.TextID = "MapSelectContinue";
            }
            else
            {
                description.TextID = originalDescription;
            }
		}
		
		//If it's locked, and it's not boomtown, set it so it can't be pressed, and display lock
		if (isLocked)
		{
            //Boom Town icon does not get locked
            if (style != GameGrid.PlayStyle.BoomTown)
            {
                // A locked BoomTown is not deactivated and keeps its icon, so its press can still
                // reach ShowLockedDialog.
                IsActive = false;
                icon.GetComponent<Renderer>().material = locked;
            }
		}
		else
        {
			icon.GetComponent<Renderer>().material = originalMaterial;
			IsActive = true;
		}	
		
		//If the badge exists, and someone hasn't played this mode yet make sure it's enabled
		if (badge != null)
        {
			// The badge is only ever hidden here, never shown again.
			if ((isLocked == true) || GameState.Instance.GetHasEverPlayedMode(style, this.igniteEventId))
			{
				Utils.SetObjectActive(badge, false, true);				
			}
		}	        	
	} 
	
	/// <summary>
	/// Writes the event flags into GameState, then either requests the tutorial or marks it done
	/// and prepares the mode. BoomTown is handed to StartBoomTown; other styles store the style and
	/// multiplayer flag and create an "init" save when none exists. Every path ends by loading the
	/// GameBoard scene.
	/// </summary>
	public static void StartGameMode(GameGrid.PlayStyle newStyle, Multiplayer isMultiplayer, bool isIgniteEvent = false, string igniteEventId = "")
    {
        GameState.Instance.IsIgniteEvent = isIgniteEvent;
        GameState.Instance.IgniteEventId = igniteEventId;

        if (newStyle == GameGrid.PlayStyle.Tutorial) {
            GameState.Instance.IsTutorialRequested = true;
        } else {
            GameState.IsTutorialDone = true;

            if (newStyle == GameGrid.PlayStyle.BoomTown) {
                StartBoomTownButton.StartBoomTown(isMultiplayer, isIgniteEvent, igniteEventId);
            } else {
                GameState.Instance.SavedPlayStyle = newStyle;
                GameState.Instance.SavedMultiplayerFlag = isMultiplayer;

                if (!GameState.Instance.IsSaveGamePresentForStyle(newStyle, isMultiplayer, isIgniteEvent, igniteEventId)) {
                    GameState.Instance.StoreSaveGame(newStyle, isMultiplayer, isIgniteEvent, igniteEventId, "init");
                }
            }
        }

		Application.LoadLevel("GameBoard");
	}	
}
