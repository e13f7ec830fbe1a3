/*
 * Sets the camera's orthographicSize from fields chosen by orientation and HD flag. Start applies
 * the iOS set once. Every Update then applies the Android set, which CameraAspect may have
 * rewritten for portrait.
 */
using UnityEngine;

public class CameraOrtho : MonoBehaviour
{
	public float landscapeHD = 3.4f ;
	public float landscapeSD = 3.4f ;
	public float portraitHD = 3.4f ;
	public float portraitSD = 3.4f ;
	
	public float landscapeHDAndroid = 3.4f ;
	public float landscapeSDAndroid = 3.4f ;
	public float portraitHDAndroid = 3.4f ;
	public float portraitSDAndroid = 3.4f ;
	
	void SetAspectiOS()
	{
		if ( camera )
		{
			if ( GameState.IsLandscape )
			{
				if ( GameState.IsHDDisplay )
					camera.orthographicSize = landscapeHD ;
				else
					camera.orthographicSize = landscapeSD ;
			}
			else
			{
				if ( GameState.IsHDDisplay )
					camera.orthographicSize = portraitHD ;
				else
					camera.orthographicSize = portraitSD ;
			}
		}
	}
	
	void SetAspectAndroid()
	{
		if ( camera )
		{
			if ( GameState.IsLandscape )
			{
				if ( GameState.IsHDDisplay )
					camera.orthographicSize = landscapeHDAndroid ;
				else
					camera.orthographicSize = landscapeSDAndroid ;
			}
			else
			{
				if ( GameState.IsHDDisplay )
					camera.orthographicSize = portraitHDAndroid ;
				else
					camera.orthographicSize = portraitSDAndroid ;
			}
		}
	}
	// Use this for initialization
	void Start ()
	{
		SetAspectiOS() ;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// This overwrites the size Start chose, from the first frame onward.
		SetAspectAndroid() ;
	}
}
