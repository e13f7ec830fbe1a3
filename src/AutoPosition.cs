/*
 * Places its object at one of four configured points, chosen by whether GameState reports an HD
 * display and a landscape orientation. It moves the object again when either flag changes or when
 * forceMove is set. With gridRelative on, the x and y of the chosen vector are grid coordinates
 * that GameGrid turns into a world point. ExecuteInEditMode makes Start and Update run in the
 * editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoPosition : MonoBehaviour
{
	private bool lastLandscape;

	private bool lastHD;
	public Vector3 landscapeHD = Vector3.zero;

	public Vector3 landscapeSD = Vector3.zero;

	public Vector3 portraitHD = Vector3.zero;

	public Vector3 portraitSD = Vector3.zero;
	public bool forceMove = false;
	public bool gridRelative = false;
	public bool localPosition = false;

	/// <summary>
	/// Returns a Vector2, so the z of each configured vector is dropped and SetPosition keeps the
	/// object's own z instead. With GameState.Instance null, grid-relative mode yields the origin.
	/// </summary>
	public Vector2 GetPosition ()
	{
		if (GameState.IsHDDisplay) {
			if (gridRelative == false) {
				if (GameState.IsLandscape)
					return landscapeHD;

				else
					return portraitHD;
			} else {
				if (GameState.Instance == null) {
					return Vector3.zero;
				}

				if (GameState.IsLandscape) {
			

					return GameGrid.Instance.GetGridPosWorld (landscapeHD.x, landscapeHD.y);
	

				

				} else {
				

					return GameGrid.Instance.GetGridPosWorld (portraitHD.x, portraitHD.y);
			

				}
			}

		} else {
			if (gridRelative == false) {
				if (GameState.IsLandscape)
					return landscapeSD;

				else
					return portraitSD;
			} else {
				if (GameState.Instance == null) {
		
					return Vector3.zero;
				}

				if (GameState.IsLandscape) {
				

					return GameGrid.Instance.GetGridPosWorld (landscapeSD.x, landscapeSD.y);
		

					
				} else {
				

					return GameGrid.Instance.GetGridPosWorld (portraitSD.x, portraitSD.y);
			

				}
			}
		}
	}

	public void SetPosition ()
	{
		if (localPosition) {
			// Adds back the current z so the object's depth stays as it was. For example, a result
			// of (3, 4) with local z 5 gives (3, 4, 5).
			transform.localPosition = (Vector3)GetPosition () + Vector3.forward * transform.localPosition.z;

		} else {

			transform.position = (Vector3)GetPosition () + Vector3.forward * transform.position.z;
		}
		lastHD = GameState.IsHDDisplay;

		lastLandscape = GameState.IsLandscape;
	}

	void Start ()
	{
		SetPosition ();
	}

	void Update ()
	{
		// Skips work while neither flag has changed since the last SetPosition and forceMove is
		// off. With forceMove on, the object is repositioned every frame.
		if ((lastHD == GameState.IsHDDisplay && lastLandscape == GameState.IsLandscape) && forceMove == false) {
			return;
		}
		SetPosition ();
	}
}
