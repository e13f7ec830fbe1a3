/*
 * Keeps a transform's landscape scale and derives a portrait scale from it. Each frame it swaps
 * between the two when GameState.IsLandscape changes.
 */
using UnityEngine;

public class AspectRatio : MonoBehaviour
{
	bool wasLandscape ;
	Vector3 pScale ;
	Vector3 lScale ;
	public float aspect ;
	public float portraitYScale = 1.0f ;
	// Use this for initialization
	void Start ()
	{
		lScale = transform.localScale ;
		aspect = lScale.x / lScale.y ;

		pScale = lScale ;
		pScale.y *= portraitYScale ;
		// Width keeps the original width-to-height ratio times SystemAspectRatio: lScale (2,1),
		// portraitYScale 1, SystemAspectRatio 0.75 gives pScale (1.5,1).
		pScale.x = pScale.y * aspect * GameState.Instance.SystemAspectRatio ;

		wasLandscape = GameState.IsLandscape ;
		if ( !wasLandscape )
			transform.localScale = pScale ;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( wasLandscape == GameState.IsLandscape )
			return ;

		wasLandscape = GameState.IsLandscape ;
		if ( wasLandscape == true )
			transform.localScale = lScale ;
		else
			transform.localScale = pScale ;
	}
}
