using UnityEngine;

/// <summary>
/// Start and Update are empty; the component carries no state or logic.
/// </summary>
public class AnchorPlug : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
