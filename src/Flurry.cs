using UnityEngine;

public class Flurry : MonoBehaviour
{
	//Singleton
	static Flurry s_Flurry = null ;
	public Flurry Instance
	{
		get
		{
			return s_Flurry;
		}
	}

	void Awake()
	{
		// Kept across scene loads so the session stays with one object.
		DontDestroyOnLoad(this.gameObject);
		s_Flurry = this ;
	}

	// Use this for initialization
	void Start ()
	{
		//Start the session
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
