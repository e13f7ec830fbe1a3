/*
 * Stores a fade rate and a fade direction that BeginFade sets; Update does nothing.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour
{
	public float fadeRate = 0.5f;
    public bool fadeIn = true;

    public void BeginFade(bool fadingIn)
    {
        this.fadeIn = fadingIn;
    }
	// Use this for initialization
	void Start ()
	{
	
	}

    void Update ()
    {
    }
}
