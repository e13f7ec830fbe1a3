/*
 * Forwards game analytics to the Phantasm client. Start reads the "phantasm" A/B group and, unless
 * it is "disabled", installs this class's callbacks, initializes the client, identifies the user
 * with a stored or newly generated ID, and sends install and process-start events. Each tracking
 * method then checks IsAvailable, builds a string-keyed dictionary of fields (often including a
 * snapshot of the board and game state) and passes it to Phantasm.Track. PlayerPrefs keys keep the
 * user ID, install time and version, and whether the Kontagent identification was sent across
 * launches. Start must run before KontagentApi exists, or it throws.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using CUDLR;


public class PhantasmBinding : MonoBehaviour
{
  public const string phantasmInstallVersionPref = "First_Phantasm_AppVersion";
  public const string gameInstallTimePref = "InstallTime";
  public const string gameInstallVersionPref = "InstallVersion";
  public const string kontagentIdentificationSentPref = "KT_Identification";

  /// <summary>
  /// Starts true, so until Start reads the A/B group every tracking method treats Phantasm as
  /// available.
  /// </summary>
  private static bool s_isPhantasmAvailable = true;
  
  /// <summary>
  /// Determines whether Phantasm is available on this platform/build/configuration.
  /// When it's not available, this binding will simply not process any attempted-phantasm-
  /// communications, so availability checks are not necessary everywhere.
  /// </summary>
  public static bool IsAvailable {
    get { return s_isPhantasmAvailable; }
    private set {
      s_isPhantasmAvailable = value;
    }
  }

  private void Start()
  {
    // Keeps the binding alive across scene loads.
    DontDestroyOnLoad(gameObject);
    
    string group = ABTest.instance.GetGroup("phantasm");
    // Only the exact group "disabled" turns Phantasm off; any other value leaves it on.
    IsAvailable = group != "disabled";
    
    if (!IsAvailable) {
      Phantasm.LogTrace("Phantasm is disabled via AB Test.");
      // Returning here leaves the callbacks unset and the client uninitialized, while IsAvailable
      // being false turns every tracking method below into a no-op.
      return;
    }

    // Hooks the client can call to add coin balance, moves and a game snapshot to what it sends.
    Phantasm.SendCallback = SendCallback;
    Phantasm.HeartbeatCallback = HeartbeatCallback;
    Phantasm.HeartbeatFieldCallback = HeartbeatFieldCallback;

    string phantasmUrl = BuildConfiguration.Instance.settings.phantasmUrl;
    bool enableLogger = true;
    // Logging starts at Warning; the CUDLR command below can change Phantasm.Verbosity at runtime.
    Phantasm.LogLevel defaultVerbosityLevel = 
      Phantasm.LogLevel.Warning;
    Phantasm.Init(phantasmUrl, "tt_mobile_phant", 
                  BuildConfiguration.Instance.VersionString,
                  enableLogger, defaultVerbosityLevel);

    // This throws after Init has already run, so the client and callbacks stay set up while the
    // identification and install steps below are skipped.
    if (KontagentApi.Instance != null)
      throw new System.InvalidOperationException("Phantasm must be loaded before Kontagent, so it is possible " +
                                                 "to detect a prior install.");
    
    string uid;
    // No stored user ID means Phantasm has not run on this device before: a new ID is created,
    // install events are sent and the ID is saved. Otherwise the stored ID is reused and only
    // common fields are sent.
    if (!PlayerPrefs.HasKey("Phantasm_User_id"))
    {
      uid = Utils.GenerateTrueGUID();
      Phantasm.Identify(uid);

      bool wasFirstAppInstall = false;
      // Counts as a fresh app install only when there is no Kontagent version, no stored install
      // version and no finished tutorial; any one of these marks an earlier install, so only the
      // Phantasm install is reported.
      if (!PlayerPrefs.HasKey("Kontagent_AppVersion") &&
          !PlayerPrefs.HasKey(gameInstallVersionPref) && 
          !GameState.IsTutorialDone)
      {
        wasFirstAppInstall = true;
        TrackAppInstall();

        // Install time and version are written before SetCommonFields so they are sent as common
        // fields on this first run.
        PlayerPrefs.SetFloat(gameInstallTimePref, (float)Phantasm.UnixTimestamp());
        PlayerPrefs.SetString(gameInstallVersionPref, BuildConfiguration.Instance.VersionString);
      }

      SetCommonFields();
      TrackPhantasmInstall(wasFirstAppInstall);
      PlayerPrefs.SetString(phantasmInstallVersionPref, BuildConfiguration.Instance.VersionString);
      // The user ID is saved last, so if anything above throws, the next launch takes the
      // first-run path again.
      PlayerPrefs.SetString("Phantasm_User_id", uid);
    }
    else
    {
      uid = PlayerPrefs.GetString("Phantasm_User_id");
      Phantasm.Identify(uid);
      SetCommonFields();
    }

    Phantasm.LogTrace("PhantasmBinding Started:            UID = ", uid);
    TrackProcessStart();
  }

  [CUDLR.Command("phantasm logging", "change phantasm logging. use no param to see options.", true)]
  public static void CUDLR_UpdateVerbosity(string[] newLoggingParams) {
    // Only the first argument is used; null, empty or unparsable input falls through to listing
    // the options.
    bool hasNewParam = newLoggingParams != null && newLoggingParams.Length > 0;
    string newVerbosityString = hasNewParam ? newLoggingParams[0] : null;
    if (!string.IsNullOrEmpty(newVerbosityString)) {
      try
      {
        // The parse ignores case, so "warning" and "Warning" both match; an unknown name throws
        // ArgumentException, which is logged before the options are listed.
        object loggingLevel = Enum.Parse(typeof(Phantasm.LogLevel), newVerbosityString, true);
        Phantasm.Verbosity = (Phantasm.LogLevel)loggingLevel;

        Debug.Log("updated phantasm verbosity to " + Phantasm.Verbosity);
        return;
      } catch (ArgumentException e) {
        Debug.LogError("error " + e);
      }
    }

    Debug.Log("Logging options:");
    foreach (object logLevel in Enum.GetValues(typeof(Phantasm.LogLevel))) {
      Debug.Log(" " + logLevel);
    }
    Debug.Log("currently: " + Phantasm.Verbosity);
  }

  /// <summary>
  /// Heartbeat callback. Add Phantasm calls here that you want to use heartbeat localisation on
  /// </summary>
  public static void HeartbeatCallback()
  {

  }

  /// <summary>
  /// Heartbeat Field Callback - Add Phantasm fields that you want to heartbeat here
  /// This can only be fields not events! Events are instant and can't hartbeat.
  /// </summary> 
  public static void HeartbeatFieldCallback(Dictionary<string, object> addTo)
  {
    if(addTo == null){ return; }
    // Overwrites any existing game_snapshot entry; the snapshot is null when Phantasm is
    // unavailable.
    addTo["game_snapshot"] = MakeGameSnapshot(); 
  }
  
  /// <summary>
  /// Adds the current gold and moves to the event being sent; moves is "Infinite" when unlimited,
  /// otherwise the count as text, e.g. 12 becomes "12". Nothing is added when GameState has no
  /// instance.
  /// </summary>
  public static void SendCallback(Phantasm.Event eToModify){
    if(!IsAvailable){ return; }

    if (GameState.Instance != null)
    {
      eToModify["coin_balance"] = GameState.Instance.Gold;
      eToModify["moves_remaining"] = GameState.Instance.HasUnlimitedMoves ? "Infinite" 
        : GameState.Instance.MovesRemaining.ToString();
    }
  }
  
  private void Update()
  {
    
  }

  /// <summary>
  /// Sets the fields attached as common values: platform, install time and version, A/B groups and
  /// the coin doubler flag. Start calls this after Identify on every launch.
  /// </summary>
  private static void SetCommonFields()
  {
    if(!IsAvailable){ return; }

    Phantasm.Set("platform", BuildConfiguration.Instance.platform.ToString()); 

    float installTime = PlayerPrefs.GetFloat(gameInstallTimePref, 0);
    // A missing install time reads as 0 and is sent as null; otherwise it is formatted with three
    // decimal places.
    Phantasm.Set("install_time", installTime > 0 ? installTime.ToString("0.000") : null);

    Phantasm.Set("install_app_version", 
                 PlayerPrefs.GetString(gameInstallVersionPref, null));

    UpdateABTestCommonFields();
    UpdateDoublerCommonField();
  }

  /// <summary>
  /// Joins every A/B group as "name:group;" pairs, e.g. groups phantasm=on and shop=b give
  /// "phantasm:on;shop:b;"; with no groups the field is the empty string.
  /// </summary>
  public static void UpdateABTestCommonFields() {
    StringBuilder groupValues = new StringBuilder();
    var abTest = ABTest.instance;
    foreach (var group in abTest.Groups) {
      groupValues.AppendFormat("{0}:{1};", group, abTest.GetGroup(group));
    }

    if (groupValues.Length > 0) {
      Phantasm.Set("split_tests", groupValues.ToString());
    } else {
      Phantasm.Set("split_tests", string.Empty);
    }
  }

  public static void UpdateDoublerCommonField() {
    Phantasm.Set("doubler", GameState.IsCoinDoublerEnabled);
  }

  /// <summary>
  /// Reads the notification state through the factory's controller and sends it as a common field;
  /// NotificationsWatcher calls this after each change.
  /// </summary>
  public static void UpdateNotificationsState() {
    VeldeNia.TripleTown.INotificationsController notificationsController =
        VeldeNia.TripleTown.NotificationsControllerFactory.Get();
    Phantasm.Set("notifications", notificationsController.IsNotificationsEnabled);
  }

  /// <summary>
  /// Passing null starts a new game ID from a fresh GUID; the ID is stored on GameState and set as
  /// a common field, so GameState.Instance must exist.
  /// </summary>
  public static void SetActiveGameID(string id = null)
  {
    if(!IsAvailable){ return; }
    
    string gameId = id;
    if(gameId == null){ 
      gameId = Utils.GenerateTrueGUID();
    }
    GameState.Instance.phantasmGameID = gameId;
    Phantasm.Set("game_id", gameId);
    Phantasm.LogTrace("GameID now set to ", gameId);
  }

  public static void TrackGameStart(string mode, bool isMultiplayer)
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending Game Start event to Phantasm.");
    Dictionary<string, object> parms = new Dictionary<string, object>();
    parms.Add("mode", mode);
    parms.Add("is_multiplayer", isMultiplayer);
    // Game starts and loads carry a snapshot so the board at that moment can be seen with the
    // event.
    parms.Add("game_snapshot", MakeGameSnapshot()); 
    Phantasm.Track("game_starts", parms);
  }

  public static void TrackGameLoad(string mode, bool isMultiplayer, bool isNewGameId)
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending Game Load event to Phantasm.");
    Dictionary<string, object> parms = new Dictionary<string, object>();
    parms.Add("mode", mode);
    parms.Add("is_multiplayer", isMultiplayer);
    parms.Add("is_new_game_id", isNewGameId);

    parms.Add("game_snapshot", MakeGameSnapshot());
    Phantasm.Track("game_loads", parms);
  }

  /// <summary>
  /// Nullable counts let callers omit values; a null value is still added under its key.
  /// </summary>
  public static void TrackGameEnd(string mode, int? coins, int? score, int? rounds, 
                                  string boomtownCombo, string cause, bool isMultiplayer)
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending Game End event to Phantasm.");
    Dictionary<string, object> parms;
    parms = new Dictionary<string, object>() 
    {
      {"mode", mode},
      {"coins", coins},
      {"score", score},
      {"rounds", rounds},
      {"boomtown_combo", boomtownCombo},
      {"cause", cause},
      {"is_multiplayer", isMultiplayer}
    };
    
    parms["game_snapshot"] = MakeGameSnapshot();

    Phantasm.Track("game_ends", parms);
  }
  
  /// <summary>
  /// Returns null when unavailable. Grid fields are filled only when a GameGrid exists, and score,
  /// round and multiplayer only when a GameState exists, so the dictionary can be empty; in
  /// BoomTown mode the grid block also reads GameState.Instance.
  /// </summary>
  public static Dictionary<string, object> MakeGameSnapshot()
  {
    if(!IsAvailable){ return null; }

    Dictionary<string, object> parms = new Dictionary<string, object>();
    if(GameGrid.Instance != null)
    {
      parms["mode"] = GameGrid.Instance.GamePlayStyle.ToString();
      // Null for any style other than BoomTown, so the key is present whenever a grid exists.
      parms["boomtown_combo"] = (GameGrid.Instance.GamePlayStyle == GameGrid.PlayStyle.BoomTown) ? GameState.Instance.boomTownCombo.ToString() : null;

      //It might look slighty goofy to chunk this out as a single string, but when does it ever not work to want to see items as a string to copy and paste into a terminal?
      parms["board_state"] = GameGrid.Instance.ToString();

      if(GameGrid.Instance.Storage != null)
      { 
        // Pieces are sent as their integer enum values; an empty storage or next slot sends null.
        parms["stored_piece"] = (int)GameGrid.Instance.Storage.Piece;
      } else {
        parms["stored_piece"] = null;
      }

      if(GameGrid.Instance.NextItem != null)
      {
        parms["next_piece"] = (int)GameGrid.Instance.NextItem.Piece;
      } else {
        parms["next_piece"] = null;
      }
    }

    if(GameState.Instance != null)
    {
      parms["score"] = GameState.Instance.Score;
      parms["round"] = GameState.Instance.Round;
      // Any saved flag other than Multiplayer.Enabled reports false.
      parms["is_multiplayer"] = GameState.Instance.SavedMultiplayerFlag == Multiplayer.Enabled;
    }
    
    return parms;
  }
  
  public static void TrackProcessStart()
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending Process Start event to Phantasm.");

    // Device and locale details sent once per Start, after the install events on a first run.
    Dictionary<string, object> parms = 
      new Dictionary<string, object>() {
        {"system_language", UnityEngine.Application.systemLanguage.ToString()},
        {"application_language", Localize.Instance.CurrentLanguage},
        {"device", UnityEngine.SystemInfo.deviceModel},
        {"os_info", BuildConfiguration.Instance.OSVersionString},
        {"utc_offset", CalculateUTCOffset()}
      };

    Phantasm.Track("proc_starts", parms);
  }
  
  public static void TrackPhantasmInstall(bool isAlsoAppInstall)
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending Phantasm Install event to Phantasm.");
    Dictionary<string, object> parms = new Dictionary<string, object>();
    
    // Device identifiers depend on the runtime platform; other platforms send only the install
    // flag.
    if(Application.platform == RuntimePlatform.IPhonePlayer)
    {
      parms.Add("open_udid", Utils.GetiOSOpenUDID());
      parms.Add("ios_idfa", Utils.GetiOSAdvertisingId());
      parms.Add("ios_idfv", Utils.GetiOSVendorId());
    }
    else if(Application.platform == RuntimePlatform.Android)
    {
      parms.Add("android_imei", Utils.GetAndroidIMEI());
    }
    
    // Sent as 1 or 0 rather than as a bool.
    parms.Add("is_also_app_install", isAlsoAppInstall ? 1 : 0);
    Phantasm.Track("phantasm_installs", parms);
  }

  /// <summary>
  /// Same identifiers as the Phantasm install, plus the Android ID on Android.
  /// </summary>
  public static void TrackAppInstall()
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending App Install event to Phantasm.");
    Dictionary<string, object> parms = new Dictionary<string, object>();
    
    if(Application.platform == RuntimePlatform.IPhonePlayer)
    {
      parms.Add("open_udid", Utils.GetiOSOpenUDID());
      parms.Add("ios_idfa", Utils.GetiOSAdvertisingId());
      parms.Add("ios_idfv", Utils.GetiOSVendorId());
    }
    else if(Application.platform == RuntimePlatform.Android)
    {
      parms.Add("android_imei", Utils.GetAndroidIMEI());
      parms.Add("android_id", Utils.GetAndroidID());
    }
    
    Phantasm.Track("app_installs", parms);
  }

  /// <summary>
  /// Every IAP method sends to "iap_events" and they differ in iap_event_type and the extra fields;
  /// only the attempt includes a game snapshot.
  /// </summary>
  public static void TrackAttemptedIAP(string itemName, string productID, int? priceInCents)
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending IAP Attempt event to Phantasm.");
    Dictionary<string, object> parms = new Dictionary<string, object>();
    parms["item_name"] = itemName;
    parms["product_id"] = productID;
    parms["price_cents"] = priceInCents;
    parms["game_snapshot"] = MakeGameSnapshot();
    parms["iap_event_type"] = "Attempt";
    Phantasm.Track("iap_events", parms);
  }
  
  public static void TrackSuccessfulIAP(string itemName, string productID, int? priceInCents, string transactionId)
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending Successful IAP event to Phantasm.");
    Dictionary<string, object> parms = new Dictionary<string, object>();
    parms["item_name"] = itemName;
    parms["product_id"] = productID;
    parms["price_cents"] = priceInCents;
    parms["store_transaction_id"] = transactionId;
    parms["iap_event_type"] = "Transaction";
    Phantasm.Track("iap_events", parms);
  }

  public static void TrackRestoredIAP(string itemName, string productID, int? priceInCents, string transactionId)
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending Successful Restore-IAP event to Phantasm.");
    Dictionary<string, object> parms = new Dictionary<string, object>();
    parms["item_name"] = itemName;
    parms["product_id"] = productID;
    parms["price_cents"] = priceInCents;
    parms["store_transaction_id"] = transactionId;
    parms["iap_event_type"] = "Restore";
    Phantasm.Track("iap_events", parms);
  }
  
  public static void TrackRepurchasedIAP(string itemName, string productID, int? priceInCents, string transactionId)
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending Successful Repurchase-IAP event to Phantasm.");
    Dictionary<string, object> parms = new Dictionary<string, object>();
    parms["item_name"] = itemName;
    parms["product_id"] = productID;
    parms["price_cents"] = priceInCents;
    parms["store_transaction_id"] = transactionId;
    parms["iap_event_type"] = "Repurchase";
    Phantasm.Track("iap_events", parms);
  }
  
  public static void TrackAbortedIAP(string itemName, string productID, int? priceInCents, string errorType, string errorString, string transactionId)
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending Aborted IAP event to Phantasm.");
    Dictionary<string, object> parms = new Dictionary<string, object>();
    parms["item_name"] = itemName;
    parms["product_id"] = productID;
    parms["price_cents"] = priceInCents;
    parms["error_type"] = errorType;
    parms["error_string"] = errorString;
    parms["store_transaction_id"] = transactionId;
    parms["iap_event_type"] = "Abort";
    Phantasm.Track("iap_events", parms);
  }
  
  public static void TrackIAPVerificationProblem(string itemName, string productID, int? priceInCents, string errorString, string transactionId)
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending IAP Verification Problem event to Phantasm.");
    Dictionary<string, object> parms = new Dictionary<string, object>();
    parms["item_name"] = itemName;
    parms["product_id"] = productID;
    parms["price_cents"] = priceInCents;
    parms["error_string"] = errorString;
    parms["store_transaction_id"] = transactionId;
    parms["iap_event_type"] = "VerificationProblem";
    Phantasm.Track("iap_events", parms);
  }
  
  public static void TrackEconomyTransaction(string itemName, int? costInCoins)
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending Economy Transaction event to Phantasm.");
    Dictionary<string, object> parms = new Dictionary<string, object>();
    parms["item_name"] = itemName;
    parms["cost_coins"] = costInCoins;
    parms["game_snapshot"] = MakeGameSnapshot();
    Phantasm.Track("econ_transactions", parms);
  }
  
  /// <summary>
  /// Each resource change becomes its own dictionary of type and quantity; resourceChanges must not
  /// be null, and an empty list sends an empty changes list.
  /// </summary>
  public static void TrackMultiItemEconomyTransaction(string transactionType, int? costInCoins, List<PhantasmResourceChange> resourceChanges)
  {
    if(!IsAvailable){ return; }

    Phantasm.LogTrace("Sending Economy Transaction event to Phantasm.");
    Dictionary<string, object> parms = new Dictionary<string, object>();
    parms["transaction_type"] = transactionType;
    parms["cost_coins"] = costInCoins;
    
    List<Dictionary<string, object>> changes = new List<Dictionary<string, object>>();
    foreach(PhantasmResourceChange resourceChange in resourceChanges)
    {
      Dictionary<string, object> resourceChangeMap = new Dictionary<string, object>();
      resourceChangeMap["resource_type"] = resourceChange.resourceType;
      resourceChangeMap["resource_quantity"] = resourceChange.resourceQuantity;
      changes.Add(resourceChangeMap);
    }
    
    parms["resource_changes"] = changes;
    parms["game_snapshot"] = MakeGameSnapshot();
    Phantasm.Track("multi_econ_transactions", parms);
  }

  /// <summary>
  /// Looks up the billing item so the event carries its gameId as item name and its price; an
  /// unknown product ID leaves both null but the abort is still tracked.
  /// </summary>
  public static void TrackAbortedIAPFromProductID(string productID, string errorType, string errorString, string transactionId)
  {
    if(!IsAvailable){ return; }

    string gameId = null;
    int? priceInCents = null;
    BillingItem item = StoreManager.Instance.GetBillingItemFromProductId(productID);
    if(item != null)
    {
      gameId = item.gameId;
      priceInCents = item.priceInCents;
    }
    TrackAbortedIAP(gameId, productID, priceInCents, errorType, errorString, transactionId);
  }

  /// <summary>
  /// Same lookup as the aborted case, with the same null fallback for unknown products.
  /// </summary>
  public static void TrackIAPVerificationProblemFromProductID(string productID, string errorString, string transactionId)
  {
    if(!IsAvailable){ return; }

    string gameId = null;
    int? priceInCents = null;
    BillingItem item = StoreManager.Instance.GetBillingItemFromProductId(productID);
    if(item != null)
    {
      gameId = item.gameId;
      priceInCents = item.priceInCents;
    }
    TrackIAPVerificationProblem(gameId, productID, priceInCents, errorString, transactionId);
  }

  /// <summary>
  /// Sends the Kontagent identification at most once per device, using a PlayerPrefs flag that is
  /// set only when Phantasm is available.
  /// </summary>
  public static void TrackKontagentIdentificationIfNecessary() {
    if (!IsAvailable){ return; }

    if (!PlayerPrefs.HasKey(kontagentIdentificationSentPref)) {
      TrackKontagentIdentification();
      PlayerPrefs.SetInt(kontagentIdentificationSentPref, 1);
    }
  }

  public static void TrackKontagentIdentification()
  {
    if(!IsAvailable){ return; }

    // Reuses the miscellaneous event with the stored Kontagent UID as the string field; a missing
    // pref gives an empty string.
    TrackMiscellaneousEvent("kontagent_identification",
                            PlayerPrefs.GetString("Kontagent_UID"),
                            null);
  }

  public static void TrackAppUpgradeEvent(string oldVersion, string newVersion)
  {
    if (!IsAvailable){ return; }

    Phantasm.LogTrace("Sending app upgrade event to Phantasm.");
    var parms = new Dictionary<string, object>(){
      {"old_version", oldVersion},
      {"new_version", newVersion},
    };
    Phantasm.Track("app_upgrades", parms);
  }

  /// <summary>
  /// Video starts and ends share "video_events", told apart by video_event_type.
  /// </summary>
  public static void TrackVideoStart(string provider, string reward)
  {
    if (!IsAvailable){ return; }

    Phantasm.LogTrace("Sending video start event to Phantasm.");
    var parms = new Dictionary<string, object>()
    {
      {"provider", provider},
      {"reward", reward},
      {"video_event_type", "Start"}
    };

    Phantasm.Track("video_events", parms);
  }

  public static void TrackVideoEnd(string provider, string reward)
  {
    if (!IsAvailable){ return; }

    Phantasm.LogTrace("Sending video end event to Phantasm.");
    var parms = new Dictionary<string, object>()
    {
      {"provider", provider},
      {"reward", reward},
      {"video_event_type", "End"}
    };

    Phantasm.Track("video_events", parms);
  }

  /// <summary>
  /// Impressions and clicks share "banner_ad_events", told apart by ad_event_type.
  /// </summary>
  public static void TrackAdImpression(string gameContext, string bannerId)
  {
    if (!IsAvailable){ return; }

    Phantasm.LogTrace("Sending ad impression event to Phantasm.");
    var parms = new Dictionary<string, object>(){
      {"game_context", gameContext},
      {"banner_id", bannerId},
      {"ad_event_type", "Impression"}
    };
    Phantasm.Track("banner_ad_events", parms);
  }

  public static void TrackAdClick(string gameContext, string bannerId)
  {
    if (!IsAvailable){ return; }

    Phantasm.LogTrace("Sending ad click event to Phantasm.");
    var parms = new Dictionary<string, object>(){
      {"game_context", gameContext},
      {"banner_id", bannerId},
      {"ad_event_type", "Click"}
    };
    Phantasm.Track("banner_ad_events", parms);
  }
  
  public static void TrackScreenOpening(string screenName, string subScreenName)
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending phantasm screen opening - ", screenName);
    Phantasm.LogTrace(" - sub ", subScreenName);
    
    var parms = new Dictionary<string, object>(){
      {"screen_name", screenName},
      {"sub_screen_name", subScreenName}
    };
    Phantasm.Track("screen_openings", parms);
  }
  
  public static void TrackSocialStatusChange(string statusChange, string serviceName, string playerId, string playerAlias)
  {
    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending social status change event to Phantasm.");
    var parms = new Dictionary<string, object>(){
      {"status_change", statusChange},
      {"service_name", serviceName},
      {"player_id", playerId},
      {"player_alias", playerAlias}
    };
    Phantasm.Track("social_status_changes", parms);
  }
  
  // general catch-all - need to specify which event type this is, plus whatever 
  // stringField and intField to use.
  public static void TrackMiscellaneousEvent(string eventType, string stringField, 
                                             int? intField)
  {

    if(!IsAvailable){ return; }
    
    Phantasm.LogTrace("Sending miscellaneous event to Phantasm, of type ", eventType);
    Phantasm.LogTrace(" - params " + stringField, intField);

    var parms = new Dictionary<string, object>(){
      {"event_type", eventType},
      {"string_field", stringField},
      {"int_field", intField}
    };
    Phantasm.Track("miscellaneous_events", parms);
  }

  public static void TrackOpenGameClick(string mode, bool isMultiplayer)
  {
    if (!IsAvailable){ return; }

    Phantasm.LogTrace("Sending open game click event to Phantasm.");
    var parms = new Dictionary<string, object>(); 
    parms.Add("mode", mode);
    parms.Add("is_multiplayer", isMultiplayer);
    parms["game_snapshot"] = MakeGameSnapshot();
    Phantasm.Track("open_game_clicks", parms);
  } 
  
  /// <summary>
  /// Whole hours between local time and UTC, truncated toward zero, e.g. UTC+5:30 gives 5 and
  /// UTC-3:30 gives -3; the minutes are dropped.
  /// </summary>
  private static int CalculateUTCOffset()
  {
    DateTime utcNow = DateTime.UtcNow;
    return (utcNow.ToLocalTime() - utcNow).Hours;
  }
}

/// <summary>
/// One entry of a multi-item economy transaction; TrackMultiItemEconomyTransaction turns each into
/// a resource_type and resource_quantity pair.
/// </summary>
public class PhantasmResourceChange
{
  public string resourceType;
  public int resourceQuantity;
  
  public PhantasmResourceChange(string resType, int resQuantity)
  {
    resourceType = resType;
    resourceQuantity = resQuantity;
  }
}
