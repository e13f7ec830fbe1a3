using UnityEngine;

public class TweenController : MonoBehaviour {
	
	/// <summary>
	/// Kept across scene loads so Tween.Update keeps running after a level change.
	/// </summary>
	void Awake () { DontDestroyOnLoad(gameObject); }
	
	// Update all active tweens
	
	void Update () { Tween.Update(); }
}
