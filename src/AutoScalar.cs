/*
 * Scales its object by one of four per-axis multipliers, picked from the HD and landscape flags in
 * GameState. The multiplier is applied to the scale captured in Start, and the scale is recomputed
 * whenever either flag changes or forceResize is set.
 */
using UnityEngine;

public class AutoScalar : MonoBehaviour
{
	public bool forceResize = false;

	private bool lastLandscape;

	private bool lastHD;


	public Vector3 landscapeHD = Vector3.one;

	public Vector3 landscapeSD = Vector3.one;

	public Vector3 portraitHD = Vector3.one;

	public Vector3 portraitSD = Vector3.one;
	
	private Vector3 originalScale;
	public bool enableAutoScalar = false;

	private void SetScale ()
	{
		// Starts from the scale read in Start rather than the current one, so repeated calls do
		// not compound. For example, an original (2, 2, 1) with landscapeHD (0.5, 1, 1) gives (1,
		// 2, 1) on every call.
		Vector3 target = originalScale;
	
		if (GameState.IsHDDisplay) {
			if (GameState.IsLandscape) {
				target.x *= landscapeHD.x;
		
				target.y *= landscapeHD.y;
		
				target.z *= landscapeHD.z;
			} else {
				target.x *= portraitHD.x;

				target.y *= portraitHD.y;
		
				target.z *= portraitHD.z;
			}
		} else {
			if (GameState.IsLandscape) {
				target.x *= landscapeSD.x;
		
				target.y *= landscapeSD.y;
		
				target.z *= landscapeSD.z;
			} else {
				target.x *= portraitSD.x;
		
				target.y *= portraitSD.y;
		
				target.z *= portraitSD.z;
			}
		}
		// With enableAutoScalar off, the scale is computed but not applied. The flags are still
		// recorded, so Update stays idle until they change.
		if (enableAutoScalar) {
			gameObject.transform.localScale = target;
		}
		lastLandscape = GameState.IsLandscape;

		lastHD = GameState.IsHDDisplay;
	}

	void Start ()
	{
		originalScale = gameObject.transform.localScale;
		SetScale ();
	}

	void Update ()
	{
		if ((lastHD == GameState.IsHDDisplay && lastLandscape == GameState.IsLandscape) && forceResize == false) {
			return;
		}
		SetScale ();
	}
}
