/*
 * Draws an on-screen developer panel with immediate-mode GUI that writes shared game state
 * directly. It can toggle unlimited turns, force the remaining moves to a preset value, flip the
 * game-over flag, set the revive count and wipe saved preferences. The toggle fields keep their
 * values between OnGUI calls, so the preset checkboxes behave like a radio group.
 */
using UnityEngine;

public class DebugMenu : MonoBehaviour
{
    // toggles
    private bool showDebugMenu;
    /// <summary>
    /// Preset flags for the moves count. While one stays checked, its value is written to
    /// MovesRemaining on every OnGUI pass, so the count is held there during play.
    /// </summary>
    private bool remainng800;
    private bool remainng600;
    private bool remainng500;
    private bool remainng401;
    private bool remainng101;
    private bool remainng21;
    private bool remainng1;
    // functions

    public void Awake()
    {
    }

    public void OnGUI()
    {
        // Doubles the size of everything drawn below in x and y, and multiplying keeps any GUI
        // matrix already set.
        GUI.matrix *= Matrix4x4.Scale(new Vector3(2, 2, 1));
        showDebugMenu = GUILayout.Toggle(showDebugMenu, "Debug Menu");
        if (!showDebugMenu)
            return;
        // The toggle shows the live value and writes back only when the user changes it, so the
        // property is not assigned on every pass.
        var unlimitedMoves = GUILayout.Toggle(GameState.Instance.HasUnlimitedMoves, "Unlimited Turns");
        if (unlimitedMoves != GameState.Instance.HasUnlimitedMoves)
            GameState.Instance.HasUnlimitedMoves = unlimitedMoves;
        // Example: with 800 checked, clicking 600 makes this block set 800 first. The 600 block
        // then clears remainng800 and sets 600, so the pass ends at 600 and the next pass skips
        // 800.
        remainng800 = GUILayout.Toggle(remainng800, "Place 800");
        if (remainng800) {
            remainng401 = false;
            remainng600 = false;
            remainng500 = false;
            remainng101 = false;
            remainng21 = false;
            remainng1 = false;
            GameState.Instance.MovesRemaining = 800;
        }
        remainng600 = GUILayout.Toggle(remainng600, "Place 600");
        if (remainng600) {
            remainng800 = false;
            remainng401 = false;
            remainng500 = false;
            remainng101 = false;
            remainng21 = false;
            remainng1 = false;
            GameState.Instance.MovesRemaining = 600;
        }
        remainng500 = GUILayout.Toggle(remainng500, "Place 500");
        if (remainng500) {
            remainng800 = false;
            remainng600 = false;
            remainng401 = false;
            remainng101 = false;
            remainng21 = false;
            remainng1 = false;
            GameState.Instance.MovesRemaining = 500;
        }
        remainng401 = GUILayout.Toggle(remainng401, "Place 401");
        if (remainng401) {
            remainng800 = false;
            remainng600 = false;
            remainng500 = false;
            remainng101 = false;
            remainng21 = false;
            remainng1 = false;
            GameState.Instance.MovesRemaining = 401;
        }
        remainng101 = GUILayout.Toggle(remainng101, "Place 101");
        if (remainng101) {
            remainng800 = false;
            remainng600 = false;
            remainng500 = false;
            remainng401 = false;
            remainng21 = false;
            remainng1 = false;
            GameState.Instance.MovesRemaining = 101;
        }
        remainng21 = GUILayout.Toggle(remainng21, "Place 21");
        if (remainng21) {
            remainng800 = false;
            remainng600 = false;
            remainng500 = false;
            remainng101 = false;
            remainng401 = false;
            remainng1 = false;
            GameState.Instance.MovesRemaining = 21;
        }
        remainng1 = GUILayout.Toggle(remainng1, "Place 1");
        if (remainng1) {
            remainng800 = false;
            remainng600 = false;
            remainng500 = false;
            remainng101 = false;
            remainng21 = false;
            remainng401 = false;
            GameState.Instance.MovesRemaining = 1;
        }
        // Writes back only on change, first making the selection and its shadows active.
        var isGameOver = GUILayout.Toggle(GameGrid.Instance.IsGameOver, "GameOver");
        if (isGameOver != GameGrid.Instance.IsGameOver) {
            GameGrid.Instance.selection.active = true;
            GameGrid.Instance.selection.shadows.active = true;
            GameGrid.Instance.IsGameOver = isGameOver;
        }
        if (GUILayout.Button("Relive + 1")) {
            // Sets the count to exactly 1 rather than adding one.
            GameState.Instance.aliveCount = 1;
        }
        if (GUILayout.Button("Reset data")) {
            // Wipes all saved preferences and asks the app to quit. Quit is ignored in the editor,
            // so Debug.Break pauses play there instead.
            PlayerPrefs.DeleteAll();
            Application.Quit();
            Debug.Break();
        }
    }
}
