/*
 * Shows or hides its object from three independent conditions: unlimited moves, BoomTown play
 * style and tutorial completion, each set per instance to Show, Hide or NoEffect. Refresh combines
 * them with AND, so the object is visible only when every condition not set to NoEffect agrees.
 * The result is also copied to a PushButton if one is attached. It reruns when unlimited moves or
 * tutorial completion change, and OnDestroy removes both handlers.
 */
using UnityEngine;

/// <summary>
/// Shows or hides a game object based on the game state and game options.
/// </summary>
public class UIGameStateVisibility : MonoBehaviour
{
    /// <summary>
    /// Show requires the condition to be true, Hide requires it to be false, and NoEffect ignores
    /// it.
    /// </summary>
    public enum ShowState
    {
        NoEffect,
        Hide,
        Show,
    };

    public UIGameStateVisibility.ShowState boomTown;
    public UIGameStateVisibility.ShowState unlimitedTurns;
    public UIGameStateVisibility.ShowState tutorialDone;

    private bool isUnlimitedTurns;

    void Start()
    {
        Refresh();

        GameState.Instance.UnlimitedMovesChanged += Refresh;
        GameGrid.Instance.TutorialFinished += Refresh;
    }

    private void OnDestroy()
    {
        GameState.Instance.UnlimitedMovesChanged -= Refresh;
        GameGrid.Instance.TutorialFinished -= Refresh;
    }

    private void Refresh()
    {
        bool visible = true;

        // Check if unlimited turn section is there
        isUnlimitedTurns = GameState.Instance.HasUnlimitedMoves;
        if (unlimitedTurns == ShowState.Show)
        {
            visible &= isUnlimitedTurns;
        }
        else if (unlimitedTurns == ShowState.Hide)
        {
            visible &= !isUnlimitedTurns;
        }

        // Check if boom town section is there
        bool isBoomTown = GameGrid.Instance.GamePlayStyle == GameGrid.PlayStyle.BoomTown;
        // Play style has no change event subscribed here, so a new style only takes effect at the
        // next Refresh.
        if (boomTown == ShowState.Show)
        {
            visible &= isBoomTown;
        }
        else if (boomTown == ShowState.Hide)
        {
            visible &= !isBoomTown;
        }

        // Enabling cheats counts the tutorial as done, so tutorialDone set to Hide hides the
        // object even before the tutorial is finished.
        bool enabledTutorialAlwaysDone = GameState.IsTutorialDone || BuildConfiguration.Instance.enableCheats;
        if (tutorialDone == ShowState.Show)
        {
            visible &= enabledTutorialAlwaysDone;
        }
        else if (tutorialDone == ShowState.Hide)
        {
            visible &= !enabledTutorialAlwaysDone;
        }

        Utils.SetObjectVisible(this.gameObject, visible, true);

        PushButton button = GetComponent<PushButton>();
        if (button != null)
        {
            button.IsActive = visible;
        }
    }
}
