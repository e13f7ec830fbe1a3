// Stand-in for the DRM service's value store: it keeps each JSON value under its key, on the
// device (PlayerPrefs); nothing is sent.
using UnityEngine;

public class DRM
{
	public static readonly DRM instance = new DRM();

	public void SetValueJSON(string key, string json)
	{
		PlayerPrefs.SetString("DRM_" + key, json);
		Debug.Log("DRM: " + key + " = " + json);
	}
}
