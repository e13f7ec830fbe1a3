using UnityEngine;

/// <summary>The board's heads-up display, as the grid reaches it.</summary>
public class HUDController : MonoBehaviour
{
	public UIScoreText score;
	public UICombo combo;
}
