/*
 * Shows a perk button's cost in a TextMesh, refreshed on Start and on each GoldChanged event while
 * enabled.
 */
using UnityEngine;

/// <summary>
/// Text of the amount of perk cost showing in the TextMesh.
/// </summary>
class UIPerkCostText : MonoBehaviour
{
    public PerkToggleButton perkToggleButton;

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

    private void Refresh()
    {
        string format = "HUDCoins";
        // The store prompt is used only when the cost exceeds the gold, the perk is unselected and
        // the controller allows toggling it.
        if (perkToggleButton.cost > GameState.Instance.Gold &&
            !perkToggleButton.selected && perkToggleButton.controller.CanToggle(perkToggleButton))
        {
            format = "PerkSelectCostOpenStore";
        }

        GetComponent<TextMesh>().text = Localize.Instance.FormatText(format, perkToggleButton.cost);
    }
}
