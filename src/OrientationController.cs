/*
 * Keeps the screen orientation in line with the user's lock setting and with device quirks for the
 * life of the app. Awake chooses between OS autorotation and manual tracking, restores a locked
 * orientation from PlayerPrefs, then applies the autorotate flags. The OrientationLock setter
 * saves the choice and reapplies those flags. Update rotates by hand only where OS autorotation is
 * off and the lock is off.
 */
using UnityEngine;
using System;

/// <summary>
/// OrientationController
/// </summary>
public class OrientationController : MonoBehaviour {
	public static OrientationController instance;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake() {
		instance = this;
		DontDestroyOnLoad(gameObject);
		
		supportAutoRotate = true;
		reverseLandscape = false;
		
		// Amazon models other than the exact string "Amazon Kindle Fire" get manual rotation with
		// the landscape sides swapped.
		if (SystemInfo.deviceModel.StartsWith("Amazon ") && SystemInfo.deviceModel != "Amazon Kindle Fire") {
			supportAutoRotate = false;
			reverseLandscape = true;
		}
		
		// Must be read before UpdateAutoRotate, which uses the lock flag.
		orientationLocked = PlayerPrefs.GetInt("OrientationLock", 0) == 1;
		if (orientationLocked) {
			// load the last orientation
			Screen.orientation = (ScreenOrientation)PlayerPrefs.GetInt("Orientation", (int)(ScreenOrientation.Portrait));
		}

		UpdateAutoRotate();
		
		// UpdateAutoRotate does nothing in this case, so the flags are cleared here and Update
		// drives rotation.
		if (!supportAutoRotate) {
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
			Screen.autorotateToLandscapeRight = false;
			Screen.autorotateToLandscapeLeft = false;
		}
	}
	
	public void SaveOrientation() {
		// save the current orientation in case the use wants to lock it
		PlayerPrefs.SetInt("Orientation", (int)Screen.orientation);
	}

	private bool supportAutoRotate;
	private DeviceOrientation lastDeviceOrientation;
	private void UpdateAutoRotate() {
		if (supportAutoRotate) {
			if (!orientationLocked) {
				// force Screen.orientation to update
				Screen.orientation = ScreenOrientation.AutoRotation;
			}
			Screen.autorotateToPortrait = !orientationLocked;
			Screen.autorotateToPortraitUpsideDown = !orientationLocked;
			Screen.autorotateToLandscapeRight = !orientationLocked;
			Screen.autorotateToLandscapeLeft = !orientationLocked;
		}
	}
	
	bool orientationLocked;
	
	/// <summary>
	/// Lock or unlock the orientation.
	/// </summary>
	public bool OrientationLock {
		get {
			return orientationLocked;
		}
		set {
			// On manual-rotation devices UpdateAutoRotate is a no-op, so the lock works through
			// Update's early return.
			PlayerPrefs.SetInt("OrientationLock", value ? 1 : 0);
			orientationLocked = value;
			UpdateAutoRotate();
		}
	}
	
	private bool reverseLandscape;
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update() {
		if (supportAutoRotate)
			return;
		
		// check if the orientation is locked
		if (orientationLocked)
			return;
		
		// Acts only on a change; face-up, face-down and unknown readings are recorded but leave
		// the screen unchanged.
		if (Input.deviceOrientation != lastDeviceOrientation) {
			lastDeviceOrientation = Input.deviceOrientation;
			
			switch (lastDeviceOrientation) {
			case DeviceOrientation.LandscapeLeft:
				if (reverseLandscape)
					Screen.orientation = ScreenOrientation.LandscapeRight;
				else
					Screen.orientation = ScreenOrientation.LandscapeLeft;
				break;
			case DeviceOrientation.LandscapeRight:
				if (reverseLandscape)
					Screen.orientation = ScreenOrientation.LandscapeLeft;
				else
					Screen.orientation = ScreenOrientation.LandscapeRight;
				break;
			case DeviceOrientation.Portrait:
				Screen.orientation = ScreenOrientation.Portrait;
				break;
			case DeviceOrientation.PortraitUpsideDown:
				Screen.orientation = ScreenOrientation.PortraitUpsideDown;
				break;
			}
		}
	}
}
