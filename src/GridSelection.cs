using UnityEngine;

/// <summary>The mark on the cell under the finger, and the shadow of the piece in hand under it.</summary>
public class GridSelection : MonoBehaviour
{
	public GameObject shadows;

	public bool active {
		set { gameObject.SetActive(value); }
	}
}
