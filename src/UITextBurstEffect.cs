/*
 * Spawns a copy of this text that grows threefold and fades out over half a second, then destroys
 * itself. The copy is kept only while it is alive, so a call after it has been destroyed makes a
 * fresh one. The copy is placed half the renderer's size up and to the right, and a little forward
 * in z.
 */
using UnityEngine;

class UITextBurstEffect : MonoBehaviour
{
    GameObject burst;
    
    public GameObject Burst()
	{
	    // Lazily instantiate...
	    if (!burst)
	    {
	        burst = Instantiate(gameObject);
		    burst.transform.parent = transform.parent;
		    burst.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
		}
	    
	    // Stops tweens that are still running on a reused copy before new ones start, so they do
	    // not fight.
	    Tween.CancelAll(burst);
	    
	    burst.transform.localScale = transform.localScale;
	    
	    Vector3 bounds = GetComponent<Renderer>().bounds.size / 2;
	    bounds.z = .05f;
	    burst.transform.position = transform.position + bounds;
	    
	    Tween.Scale(burst, burst.transform.localScale, burst.transform.localScale*3, .5f, Tween.Interpolation.EaseOutQuadratic).onComplete = () => { DestroyObject(burst); };
	    Tween.Alpha(burst, 1, 0, .5f, Tween.Interpolation.EaseOutCubic);
	
	    burst.SetActive(true);
	
	    return burst;
	}
}
