/*
 * Sets the camera's aspect from the Android fields each frame, chosen by orientation and HD flag.
 * When autoCalculate is on, Start first derives those fields from the screen size and pushes
 * matching portrait orthographic sizes into a CameraOrtho on the same object.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour
{
	public float landscapeHD = 1.5f ;
	public float landscapeSD = 1.5f ;
	public float portraitHD = 1.5f ;
	public float portraitSD = 1.5f ;
	
	public float landscapeHDAndroid = 1.5f ;
	public float landscapeSDAndroid = 1.5f ;
	public float portraitHDAndroid = 1.5f ;
	public float portraitSDAndroid = 1.5f ;

	private float currentAspect = (1.0f);
	
	public bool autoCalculate = true ;
	void SetAspectiOS()
	{
		if ( camera )
		{
			if ( GameState.IsLandscape )
			{
				if ( GameState.IsHDDisplay )
					camera.aspect = landscapeHD ;
				else
					camera.aspect = landscapeSD ;
			}
			else
			{
				if ( GameState.IsHDDisplay )
					camera.aspect = portraitHD ;
				else
					camera.aspect = portraitSD ;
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
					camera.aspect = landscapeHDAndroid ;
				else
					camera.aspect = landscapeSDAndroid ;
			}
			else
			{
				if ( GameState.IsHDDisplay )
					camera.aspect = portraitHDAndroid ;
				else
					camera.aspect = portraitSDAndroid ;
			}
		}
	}
	// Use this for initialization
	void Start ()
	{
		if(autoCalculate == true )
		{
			// Longer side over shorter side, so the value is at least 1 in either orientation:
			// 1920x1080 gives about 1.78.
			currentAspect = Mathf.Max((float)Screen.width / (float)Screen.height, (float)Screen.height / (float)Screen.width) ;

	        Debug.Log("Screen size is: " + Screen.width + "x"
	             + Screen.height + " Aspect: " + currentAspect) ;

			landscapeHDAndroid = currentAspect ;
			landscapeSDAndroid = currentAspect ;

			
			currentAspect = Mathf.Max((float)Screen.width / (float)Screen.height, (float)Screen.height / (float)Screen.width) ;
			// The clamp keeps lerpValue between 0 and 1: 1.78 clamps to 1.5 and gives 1, while 4:3
			// (1.333) gives about 0.17.
			currentAspect = Mathf.Clamp(currentAspect, 1.3f,1.5f) ;

			float lerpValue = (currentAspect - 1.3f) / 0.2f ;

			//We will do two lerp of Aspect and FOV ;
			CameraOrtho cOrtho = ((this.GetComponent(typeof(CameraOrtho)) as CameraOrtho)) ;
			
			// Only adjusted when a CameraOrtho sits on this GameObject.
			if(cOrtho != null )
			{
				cOrtho.portraitHDAndroid = Mathf.Lerp(3.4f, 3.9f, lerpValue) ;
				cOrtho.portraitSDAndroid = Mathf.Lerp(3.4f, 3.9f, lerpValue) ;
			}
			
			// The portrait aspect runs the other way: lerpValue 1 gives 1.3 with ortho size 3.9,
			// and lerpValue 0 gives 1.5 with 3.4.
			currentAspect = Mathf.Lerp(1.5f, 1.3f, lerpValue) ;

			portraitHDAndroid  = currentAspect ;
			portraitSDAndroid = currentAspect ;
		}
		SetAspectAndroid() ;
	}
	
	// Update is called once per frame
	void Update ()
	{		
		// Reapplied every frame so an orientation change takes effect.
		SetAspectAndroid() ;
	}
}
