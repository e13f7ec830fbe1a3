using UnityEngine;

/// <summary>
/// Shows the player's current coin count in the HUD.
/// </summary>

class UICoinsText : MonoBehaviour
{
	void Update()
	{
		// Reformats every frame, so coin changes show without any notification.
		GetComponent<TextMesh>().text = Localize.Instance.FormatText("HUDCoins", GameState.Instance.Gold);
	}
}
