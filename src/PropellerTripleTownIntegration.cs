/*
 * Keeps one instance that links the game to PropellerSDK matches and tournaments. Awake restores
 * the current match and tournament IDs and the match flags from SecurePrefs, and they are saved
 * again on every change, so a match survives a restart. Static properties read this state to
 * decide on ads, fair play and tournament timing. LaunchThen and SubmitScoreThen open the SDK with
 * a TripleTownPropellerListener whose callbacks store the next match. Tournament info and
 * challenge counts come back through the OnPropellerSDK methods and are broadcast to the scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FuelSDKTripleTownIntegration : MonoBehaviour
{
	[SerializeField]
	private bool m_hackToAlwaysMultiplay;
	
	[SerializeField]
	private bool m_hackUpdateTourneyInfo;

	[SerializeField]
	private bool m_hackToAlwaysTournament;

	[SerializeField]
	private bool m_hackAdsInTournaments;

	[SerializeField]
	private bool m_hackFairPlayInTournaments = true;

	[SerializeField]
	private GameObject m_propellerSDKPrefab;
	
	/// <summary>
	/// Starting at now keeps IsTournamentAvailable false until info with a later end arrives; the
	/// value is held in local time.
	/// </summary>
	private DateTime m_tournamentEndTime = DateTime.Now;
	
	private MatchParams m_currentParams;
	private string m_currentTournamentID;
	private string m_currentMatchID;
	
	private bool m_isTournamentAvailable;
	private bool m_isPropellerAvailable;

	private int m_lastChallengeCount;
	
	private static readonly string s_prefTournamentID = "prop_tournament";
	private static readonly string s_prefMatchID = "prop_match";
	private static readonly string s_prefMatchParams = "prop_match_params";
	
	private static FuelSDKTripleTownIntegration s_instance;

	/// <summary>
	/// Ads are allowed exactly when no tournament is open, which includes the cases where the
	/// instance is missing or the SDK is disabled.
	/// </summary>
	public static bool IsAdsAllowed
	{
		get { return (!IsTournamentAvailable); }
	}

    public static bool IsFairPlayEnforced
    {
        // Fair play needs Propeller enabled, a multiplayer game in saved state and the FairPlay
        // bit set in the stored match params.
        get { 
			return ((s_instance != null) && 
					s_instance.m_isPropellerAvailable && 
					(GameState.Instance.SavedMultiplayerFlag == Multiplayer.Enabled) &&
					(s_instance.m_currentParams & MatchParams.FairPlay) > 0);
		}
    }

	/// <summary>
	/// All four must hold: an instance exists, the SDK is enabled, the info named a tournament, and
	/// its end time is still ahead.
	/// </summary>
	public static bool IsTournamentAvailable
	{
		get { return ((s_instance != null) && s_instance.m_isPropellerAvailable && s_instance.m_isTournamentAvailable && (s_instance.m_tournamentEndTime > DateTime.Now)); }	
	}

	public static TimeSpan TimeToTournamentEnd
	{
		get { return ((IsTournamentAvailable == false) ? TimeSpan.Zero : (s_instance.m_tournamentEndTime - DateTime.Now)); }
	}

	[CUDLR.Command("toggle tourny", "toggles on and off pretending a tournament is available, to allow access to grantoo", login=true)]
	public static void CUDLR_HackToggleTournament()
	{
		if(s_instance != null)
		{
			// Flips the flag, then feeds the fake info through the same handler real info takes.
			// When on, the end is now plus 12 h 23 min 45 s, written as seconds since 1970 and
			// read back in local time. When off, the info is null and the tournament closes.
			s_instance.m_hackToAlwaysTournament = !s_instance.m_hackToAlwaysTournament;
			s_instance.OnPropellerSDKTournamentInfo(s_instance.ConstructFakeTournamentInfo());
			Debug.Log("New tournament availability: " + IsTournamentAvailable);
		}
	}

	[CUDLR.Command("query tourny", "check if a tournament is available from grantoo", login=true)]
	public static void CUDLR_IsTournamentAvailable()
	{
		Debug.Log("Is tournament available? " + IsTournamentAvailable);
	}
	
	/// <summary>
	/// Needs the instance set in Awake. Clearing the match lets the next LaunchThen open the SDK
	/// again.
	/// </summary>
	public static void AbandonMatch()
	{
		s_instance.ClearMatchInfo();
	}
	
	/// <summary>
	/// A stored match ID means a match is under way, so the game starts at once. Otherwise the SDK
	/// opens, and the game starts only if the SDK exits with a match, after that match is stored. A
	/// plain exit starts nothing.
	/// </summary>
	public static void LaunchThen(Action onStartGameMode)
	{
		if(s_instance.IsMultiplayerGameInProgress)
		{
			onStartGameMode();
		}
		else
		{
			TripleTownPropellerListener.MatchInfoCallback onSdkExitWithMatch = (matchInfo) => {
				Instance.SetMatchInfo(matchInfo);
				onStartGameMode();
			};
			var tripleTownListener = new TripleTownPropellerListener {
				OnSDKExitWithMatch = onSdkExitWithMatch,
			};
			
			PropellerSDK.Launch(tripleTownListener);
		}
	}

	public static int ChallengeCount
	{
		get { return ((s_instance == null || (s_instance.m_isPropellerAvailable == false)) ? 0 : (s_instance.m_lastChallengeCount)); }
	}
	
	public static void SubmitScoreThen(Action onGameEnd, int score)
	{
		// Without an instance, with the SDK disabled, or with a single-player saved game,
		// onGameEnd runs at once and no score is sent.
		if((s_instance == null) || (s_instance.m_isPropellerAvailable == false) || (GameState.Instance.SavedMultiplayerFlag == Multiplayer.Disabled))
		{
			onGameEnd();
		}
		else
		{
			// The result is built from the stored IDs before they are cleared, so the finished
			// match no longer counts as in progress when the SDK hands control back.
			Dictionary<string, object> matchResult = new Dictionary<string, object> {
													{ "tournamentID", Instance.m_currentTournamentID },
													{ "matchID", Instance.m_currentMatchID},
													{ "score", score.ToString()},
											};
			Instance.ClearMatchInfo();
			Instance.SyncTournamentInfo();

			// Exiting into a new match stores it and opens the map chooser, forcing the map that
			// has the current play style and boots into the SDK; a plain exit or a failure ends
			// the game.
			TripleTownPropellerListener.MatchInfoCallback onSdkExitWithMatch = (matchInfo) => {
				Instance.SetMatchInfo(matchInfo);

				GameObject chooser = Instantiate(GameGrid.Instance.chooseMap);

				Func<SelectMap, bool> forceSelectionCriteria = (mapSelector) => (mapSelector.style == GameGrid.Instance.GamePlayStyle && mapSelector.bootIntoPropeller);

				chooser.BroadcastMessage("ForceSelect", forceSelectionCriteria);
			};
			
			var tripleTownListener = new TripleTownPropellerListener {
				OnSDKExit = onGameEnd,
				OnSDKExitWithMatch = onSdkExitWithMatch,
				OnSDKFailed = (_) => { onGameEnd(); },
			};
			
			PropellerSDK.LaunchWithMatchResult(matchResult, tripleTownListener);
		}
	}

	private static FuelSDKTripleTownIntegration Instance
	{
		get { return s_instance; }
	}
	
	private bool IsMultiplayerGameInProgress
	{
		get { return (string.IsNullOrEmpty(m_currentMatchID) == false);
		}
	}
	
	/// <summary>
	/// Bits combine: ads off with fair play on is NoAds | FairPlay, stored as 3.
	/// </summary>
	[FlagsAttribute]
	private enum MatchParams
	{
		None = 0,
		NoAds = 1,
		FairPlay = 2
	}
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		s_instance = this;
		
		EventHub.StartListeningForEvent(GameFlowEvents.OnGameStart, OnGameStart);

		// These are restored before anything else reads them; absent keys give empty IDs and no
		// flags. The SDK counts as disabled until Start reads the test group.
		m_currentTournamentID = SecurePrefs.GetString(s_prefTournamentID, string.Empty);
		m_currentMatchID = SecurePrefs.GetString(s_prefMatchID, string.Empty);
		m_currentParams = (MatchParams)SecurePrefs.GetInt(s_prefMatchParams, (int)MatchParams.None);
		
		m_isPropellerAvailable = false;
	}
	
	void Start ()
	{
		string groupName = ABTest.instance.GetGroup("propeller");
		// Only the group "disabled" turns the SDK off; any other answer turns it on and creates
		// its prefab.
		m_isPropellerAvailable = (groupName != "disabled");
		
		if(m_isPropellerAvailable)
		{
			Instantiate(m_propellerSDKPrefab);
			PhantasmBinding.UpdateNotificationsState();
		}
	}
	
	void OnDestroy()
	{
		s_instance = null;
		EventHub.StopListeningWith(this.OnGameStart);
	}

	/// <summary>
	/// Builds match info in the shape SetMatchInfo reads. With the tournament flag on,
	/// ads-in-tournaments off and fair play on, it gives adsAllowed false, fairPlay true and
	/// tournament "1", which SetMatchInfo stores as NoAds | FairPlay.
	/// </summary>
	private Dictionary<string, string> ConstructFakeTestMatchInfo()
	{
		bool adsAllowed = !m_hackToAlwaysTournament || (m_hackAdsInTournaments);
		bool fairPlay = m_hackToAlwaysTournament && (m_hackFairPlayInTournaments);
		
		var matchParams = new Dictionary<string, object>
		{
			{ "adsAllowed", adsAllowed },
			{ "fairPlay", fairPlay }
		};
		
		string paramsJson = Json.Serialize(matchParams);
		Dictionary<string, string> matchArgs = new Dictionary<string, string>
		{
			{ "paramsJSON", paramsJson },
			{ "tournamentID", ((m_hackToAlwaysTournament == true) ? "1" : "0" ) },
			{ "matchID", "1" }
		};
			
		return matchArgs;
	}
	
	private Dictionary<string, string> ConstructFakeTournamentInfo()
	{
		if(m_hackToAlwaysTournament)
		{
			DateTime endTime = DateTime.UtcNow + new TimeSpan(12, 23, 45);
			// Seconds since 1970-01-01 UTC, as the parse below reads it.
			long endSeconds = Convert.ToInt64((endTime - new DateTime (1970, 1, 1)).TotalSeconds);
			return new Dictionary<string, string> {
				{ "name", "test" }, { "endDate", endSeconds.ToString() }
			};
		}
		else
		{
			return null;
		}
	}
	
	void OnApplicationPause(bool isPausing)
	{
		ClearPropellerNotifications();
	}
	
	private void ClearPropellerNotifications()
	{
	}
	
	private void OnGameStart(object _)
	{
		if(m_isPropellerAvailable)
		{
			SyncTournamentInfo();
		}

		return;
	}
	
	private void SyncTournamentInfo()
	{
		PropellerSDK.SyncTournamentInfo();
		PropellerSDK.SyncChallengeCounts();
	}
	
	private void ClearMatchInfo()
	{
		SetMatchInfo(String.Empty, String.Empty, MatchParams.None);
	}
	
	/// <summary>
	/// Needs paramsJSON, matchID and tournamentID, with booleans adsAllowed and fairPlay inside the
	/// JSON. A missing key or a value of another type throws before anything is stored.
	/// </summary>
	private void SetMatchInfo(Dictionary<string, string> matchInfo)
	{
		MatchParams newMatchParams = MatchParams.None;
		
		Dictionary<string,object> matchParams = (Dictionary<string,object>)Json.Deserialize(matchInfo["paramsJSON"]);
		
		bool adsAllowed = (bool)matchParams["adsAllowed"];
		if(!adsAllowed)
		{
			newMatchParams |= MatchParams.NoAds;
		}
		
		bool fairPlay = (bool)matchParams["fairPlay"];
		if(fairPlay)
		{
			newMatchParams |= MatchParams.FairPlay;
		}
		
		SetMatchInfo(matchInfo["matchID"], matchInfo["tournamentID"], newMatchParams);
	}
	
	/// <summary>
	/// Writes the fields and saves all three together, so Awake restores this match on the next
	/// run.
	/// </summary>
	private void SetMatchInfo(string matchID, string tournamentID, MatchParams newMatchParams)
	{
		m_currentMatchID = matchID;
		m_currentTournamentID = tournamentID;
		m_currentParams = newMatchParams;
		
		SecurePrefs.SetString(s_prefTournamentID, m_currentTournamentID);
		SecurePrefs.SetString(s_prefMatchID, m_currentMatchID);
		SecurePrefs.SetInt(s_prefMatchParams, (int)m_currentParams);
		SecurePrefs.Save();
		
	}
	
	private void OnPropellerSDKChallengeCountUpdated(string count)
	{
		// A non-numeric count throws here, which leaves the last count in place and sends no
		// event.
		int challengeCount = Int32.Parse(count);
		m_lastChallengeCount = challengeCount;
		EventHub.RaiseEvent(PropellerEvents.OnChallengeCountUpdated, challengeCount);
	}
	
	private void OnPropellerSDKTournamentInfo(Dictionary<string, string> tournamentInfo)
	{
		// Null or empty info closes the tournament and keeps the old end time. endDate is read as
		// seconds since 1970, and ToLocalTime treats the unspecified-kind date as UTC, so the end
		// can be compared with DateTime.Now.
		m_isTournamentAvailable = (tournamentInfo != null) && (tournamentInfo.Count > 0);
		if(m_isTournamentAvailable)
		{
			long endSeconds = Int64.Parse(tournamentInfo["endDate"]);
            var start = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            m_tournamentEndTime = start.AddSeconds(endSeconds).ToLocalTime();
		}
		// What shows only while a tournament runs hears of the answer.
		foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
			go.SendMessage("OnTournamentAvailabilityChanged", m_isTournamentAvailable, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The event of that id as the SDK has it; null when there is none.</summary>
	public static IgniteEvent GetEventData(string eventId)
	{
		IgniteEvent eventData;
		return IgniteEvent.events.TryGetValue(eventId, out eventData) ? eventData : null;
	}

	/// <summary>The piece a mission rule counts: its variable is the piece's name and _MATCHED or _PLACED.</summary>
	public static GamePieces.ID GetGamePieceFromVariable(string variable)
	{
		// Replace strips each suffix wherever it occurs, so "BUSH_PLACED" and "BUSH_MATCHED" both
		// look up "BUSH".
		return GamePieces.FindIDFromName(variable.Replace("_MATCHED", "").Replace("_PLACED", ""));
	}

	// The event screens are the SDK's own; leaving them comes back to the game.
	public static void ShowIgniteEventOverUI()
	{
		ShowEventScreen("over", null);
	}

	public static void ShowIgniteEventUnavailableUI()
	{
		ShowEventScreen("unavailable", null);
	}

	public static void ShowIgniteEventDescriptionUI()
	{
		ShowEventScreen("description", null);
	}

	public static void ShowIgniteEventPlainsCompleteUI()
	{
		ShowEventScreen("complete", null);
	}

	/// <summary>The event's description, the first time it is played; leaving it opens dialog, else starts the event.</summary>
	public static void ShowIgniteEventFirstTimeDescriptionUI(string eventId, GameObject dialog, Action onStart)
	{
		// On exit, a given dialog takes precedence; onStart runs only when there is no dialog.
		ShowEventScreen("first time description of " + eventId, () => {
			if (dialog != null)
				Instantiate(dialog);
			else
				onStart();
		});
	}

	/// <summary>
	/// The screen name is only logged: every screen opens the SDK the same way, and onExit runs on
	/// a plain exit.
	/// </summary>
	static void ShowEventScreen(string screen, Action onExit)
	{
		Debug.Log("Event screen: " + screen);
		PropellerSDK.Launch(new TripleTownPropellerListener { OnSDKExit = onExit });
	}
}
