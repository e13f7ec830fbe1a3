/*
 * Rotates the object about the view axis to match the device orientation. The orientation comes
 * from GameState.Instance when it exists, else from Input.
 */
using UnityEngine;
using DeviceOrientation = UnityEngine.DeviceOrientation;

public class CameraSimpleControl : MonoBehaviour
{
	void DoDeviceRotationAndroid()
	{
		DeviceOrientation devOrient ;
		if ( GameState.Instance != null )
		{
			devOrient = GameState.Instance.Orientation ;
		}
		else
		{
			devOrient = Input.deviceOrientation ;
		}

		switch(devOrient)
		{
		// Unknown and flat orientations are treated like LandscapeLeft, with no rotation.
		case DeviceOrientation.Unknown:
		case DeviceOrientation.LandscapeLeft:
		case DeviceOrientation.FaceUp :
		case DeviceOrientation.FaceDown:
			gameObject.transform.rotation = Quaternion.identity;
			break ;
		case DeviceOrientation.LandscapeRight:
			gameObject.transform.rotation = Quaternion.AngleAxis(180, Vector3.forward) ;
			break ;
		case DeviceOrientation.Portrait:
			// In the editor, a game view taller than it is wide is already portrait, so it is left
			// unrotated.
			if( (Screen.width < Screen.height)  && (Application.isEditor == true) )
			{
				gameObject.transform.rotation = Quaternion.identity ;
			}
			else
			{
				gameObject.transform.rotation = Quaternion.AngleAxis(-90, Vector3.forward) ;
			}
			break ;
		case DeviceOrientation.PortraitUpsideDown:
			gameObject.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward) ;
			break ;
		}
	}
	
	void DoDeviceRotationIOS()
	{
		gameObject.transform.rotation = Quaternion.identity ;
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
