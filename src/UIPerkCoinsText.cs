/*
 * Shows the player's gold in a TextMesh, refreshed on Start and on each GoldChanged event while
 * enabled.
 */
using UnityEngine;

/// <summary>
/// Text of the amount of gold showing in the TextMesh.
/// </summary>
public class UIPerkCoinsText : MonoBehaviour
{
    public PerkToggleController perkToggleController;

    private void OnEnable()
    {
        GameState.Instance.GoldChanged += GoldChanged;
    }

    private void OnDisable()
    {
        GameState.Instance.GoldChanged -= GoldChanged;
    }

    private void GoldChanged()
    {
        Refresh();
    }

    void Start()
    {
        Refresh();
    }

    public void Refresh()
    {
        int gold = GameState.Instance.Gold;
        // Before the game starts, the selected perk's cost is deducted, so 500 gold with a 200
        // perk selected shows 300.
        if (!perkToggleController.gameStarted)
            gold -= perkToggleController.SelectedPerkCost;
        GetComponent<TextMesh>().text = Localize.Instance.FormatText("HUDCoins", gold);
    }
}
