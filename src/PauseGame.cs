using UnityEngine;

/// <summary>
/// Pause the game (BoomTown)
/// </summary>
public class PauseGame : MonoBehaviour {

	void OnEnable() {
		if (GameState.Instance) {
			// Counted rather than flagged so overlapping overlays each hold the pause; only the
			// last one to close adjusts the countdown.
			GameState.Instance.boomTownTimePausedCount++;
		}
	}

	void OnDisable() {
		if (GameState.Instance) {
			GameState.Instance.boomTownTimePausedCount--;
			if (GameState.Instance.boomTownTimePausedCount == 0) {
				// the canned state sequence in the game loop runs at 2x speed
				// we're exploiting that fairly blatantly here right now.
				// As long as that's the case, we need to add that time back
				// to the countdown.
				GameState.Instance.boomTownTimeRemaining -= 0.5f;
			}
		}
	}
}
