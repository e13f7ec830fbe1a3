/*
 * Drives the ignite event panel by polling the event once per frame while GameState says an ignite
 * event is on. Update picks the active or end-game panel, ends the game once the mission is done,
 * and shows the event-over or unavailable screen. The m_show flags keep each of those one-shot
 * actions from repeating every frame, and Init clears them whenever GameState's ignite flag
 * changes. UpdateProgressBar refreshes the bar and texts from the mission rules and raises
 * m_spotCompleted, which the next Update turns into ending the game.
 */
using UnityEngine;
using System;

public class UIIgniteEvent : MonoBehaviour
{
    [SerializeField]
    protected GameObject activeStateGO;

    [SerializeField]
    protected GameObject endGameStateGO;

    [SerializeField]
    protected ProgressBarNineGridBox progressBar;

    [SerializeField]
    protected TextMesh progressText;

    [SerializeField]
    protected TextMesh timeText;

    [SerializeField]
    protected RemoteAtlas icon;

    IgniteEvent eventData;
    IgniteMission missionData;

    /// <summary>
    /// Last values written to the bar and text, so the widgets are only touched when a value
    /// changes.
    /// </summary>
    float m_progress;
    int m_score;

    bool m_IsIgniteEvent;
    /// <summary>
    /// One-shot guards, cleared by Init, so each screen or game end fires once per event setup.
    /// </summary>
    bool m_showCompleted;
    bool m_showEnded;
    bool m_showUnavailable;
    bool m_spotCompleted;

    /// <summary>
    /// Starts empty, so the first remaining-time string that is not empty gets written to timeText.
    /// </summary>
    string m_timeText = string.Empty;

    void Awake()
    {
        // Both panels stay hidden until Update decides which one applies.
        activeStateGO.SetActive(false);

        endGameStateGO.SetActive(false);
    }

    void Start()
    {
        Init();
    }

    void Update()
    {
        // This holds last frame's flag: on the frame GameState switches, this block still uses the
        // old value, and the sync at the end of Update runs Init.
        if (m_IsIgniteEvent)
        {   
            string eventId = GameState.Instance.IgniteEventId;
            if (eventId != string.Empty)
            {
                eventData = FuelSDKTripleTownIntegration.GetEventData(eventId);
                if (eventData != null)
                {
                    if (eventData.Active)
                    {
                        missionData = eventData.activity as IgniteMission;

                        // After game over, only a game that is not BoomTown swaps to the end-game
                        // panel; BoomTown keeps the active panel but stops refreshing progress.
                        if (GameGrid.Instance.IsGameOver)
                        {
                            if (GameGrid.Instance.GamePlayStyle != GameGrid.PlayStyle.BoomTown)
                            {
                                activeStateGO.SetActive(false);
                                endGameStateGO.SetActive(true);
                            }
                            else
                            {
                                activeStateGO.SetActive(true);
                                endGameStateGO.SetActive(false);
                            }
                        }
                        else
                        {
                            // m_spotCompleted was set by the previous frame's UpdateProgressBar.
                            // m_showCompleted stops EndTheGame from being called again each frame,
                            // and EndTheGame gets true for every style except BoomTown.
                            if ((missionData.Completed() || m_spotCompleted) && !m_showCompleted)
                            {
                                m_spotCompleted = false;
                                m_showCompleted = true;
                                bool isBoomTown = GameGrid.Instance.GamePlayStyle == GameGrid.PlayStyle.BoomTown;
                                GameGrid.Instance.EndTheGame(!isBoomTown);                                      
                            }
                            else if (eventData.Active)
                            {
                                activeStateGO.SetActive(true);
                                endGameStateGO.SetActive(false);
                                UpdateProgressBar();
                                UpdateTimerText();
                            }
                        }
                    }
                    else
                    {
                        // An event that is inactive but not yet ended does nothing here.
                        if (eventData.Ended && !m_showEnded)
                        {
                            m_showEnded = true;
                            FuelSDKTripleTownIntegration.ShowIgniteEventOverUI();
                        }
                    }
                }
                else
                {
                    // Data missing for the stored id shows the unavailable screen once.
                    if (!m_showUnavailable)
                    {
                        m_showUnavailable = true;
                        FuelSDKTripleTownIntegration.ShowIgniteEventUnavailableUI();
                    }
                }
            }
        }

        // Syncs the cached flag after the polling block and re-initialises on any change, in
        // either direction.
        if (m_IsIgniteEvent != GameState.Instance.IsIgniteEvent)
        {
            m_IsIgniteEvent = GameState.Instance.IsIgniteEvent;
            Init();
        }
    }

    /// <summary>
    /// At Start, m_IsIgniteEvent is still false, so SetupInfo is skipped; it runs on the first
    /// Update, once the flag syncs to true.
    /// </summary>
    void Init()
    {
        m_showCompleted = false;
        m_showEnded = false;
        m_showUnavailable = false;
        m_spotCompleted = false;

        if (m_IsIgniteEvent) 
        { 
            SetupInfo(); 
        }
    }

    void SetupInfo()
    {
        string eventId = GameState.Instance.IgniteEventId;
        if (eventId != string.Empty)
        {
            eventData = FuelSDKTripleTownIntegration.GetEventData(eventId);
            if (eventData != null)
            {
                missionData = eventData.activity as IgniteMission;
                // Unity object truthiness: false when no icon is assigned or it has been
                // destroyed.
                if (icon)
                {
                    StartCoroutine(icon.Init(eventData.Metadata.ImageUrl));
                }
                // firstTime forces the bar and text to be written even if they match the default
                // cached 0 values.
                UpdateProgressBar(true);
            }
        }
    }

    void UpdateTimerText()
    {
        if (eventData != null && missionData != null)
        {
            if (m_timeText != eventData.RemainingEndTimeShortString)
            {
                m_timeText = eventData.RemainingEndTimeShortString;

                if (timeText)
                {
                    timeText.text = m_timeText;
                }
            }
        }
    }

    /// <summary>
    /// firstTime forces both the bar and the text to refresh even when the values equal the cached
    /// ones, as on first setup.
    /// </summary>
    void UpdateProgressBar(bool firstTime = false)
    {
        // Every rule writes into the same cache and widgets, so with several rules the bar ends on
        // the last rule's progress.
        if (missionData.Rules != null)
        {
            foreach (MissionRuleData data in missionData.Rules.Values)
            {
                float progress = data.Progress;
                int score = data.Score;

                // Spot rules count pieces on the local grid instead of using the rule's own
                // progress and score; other spot variables keep those values.
                if (data.Kind == MissionRuleType.spot)
                {
                    GamePieces.ID piece = FuelSDKTripleTownIntegration.GetGamePieceFromVariable(data.Variable);

                    if (data.Variable.Contains("_MATCHED"))
                    {
                        int currentMatches = GameGrid.Instance.GetAmountOfPiecesMatched(piece);
                        // Rounded to 3 places, e.g. 7 of 20 gives 0.35 and 2 of 3 gives 0.667; a
                        // target of 0 gives 0, which avoids dividing by zero.
                        progress = (float)(data.Target > 0 ? Math.Round((double)currentMatches / data.Target, 3) : 0);
                        score = currentMatches;
                    }
                    else if (data.Variable.Contains("_PLACED"))
                    {
                        int currentPlaced = GameGrid.Instance.GetAmountOfPiecesPlaced(piece);
                        progress = (float)(data.Target > 0 ? Math.Round((double)currentPlaced / data.Target, 3) : 0);
                        score = currentPlaced;
                    }
                }

                if (progress != m_progress || firstTime)
                {
                    m_progress = progress;
                    if (progressBar)
                    {
                        progressBar.SetProgress(m_progress);
                    }                    
                }
                if (score != m_score || firstTime)
                {
                    m_score = score;
                    // Pushes the shown score back into the event's visual data.
                    eventData.VisualData.Score = score;
                    if (progressText)
                    {
                        progressText.text = m_score + "/" + data.Target;
                    }
                }

                // Any rule of any kind reaching 1 flags completion; Update consumes the flag on
                // its next pass.
                if (progress >= 1.0f)
                {
                    m_spotCompleted = true;
                }
            }
        }
    }
}
