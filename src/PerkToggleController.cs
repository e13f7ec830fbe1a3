using UnityEngine;

/// <summary>
/// The Boom Town perk dialog: the four perks the player may pick until the game starts, each paid
/// in coins.
/// </summary>
public class PerkToggleController : MonoBehaviour
{
	public PerkToggleButton extraTimeToggle;
	public PerkToggleButton extraCrystalsToggle;
	public PerkToggleButton fewerBearsToggle;
	public PerkToggleButton noBushesToggle;

	public bool gameStarted { get; set; }

	public int SelectedPerkCost {
		get {
			int cost = 0;
			foreach (PerkToggleButton toggle in new[] { extraTimeToggle, extraCrystalsToggle, fewerBearsToggle, noBushesToggle })
				if (toggle.selected)
					cost += toggle.cost;
			return cost;
		}
	}

	public bool CanToggle(PerkToggleButton toggle)
	{
		return !gameStarted;
	}
}
