// Stand-in for the Kontagent analytics client: no network. On its start it keeps a user id and the
// app version in PlayerPrefs, as the game expects to find them, and it keeps and prints the events
// it is sent.
using System;
using System.Collections.Generic;
using UnityEngine;

public class KontagentApi : MonoBehaviour
{
	public class CustomEventParams
	{
		public string subtype1;
		public string subtype2;
	}

	public class ThirdPartyCommunicationClickParams
	{
		public string subtype1;
		public string subtype2;
	}

	public static KontagentApi Instance { get; private set; }

	public static readonly List<string> sent = new List<string>();

	// The app's version, as the device reports it for the installed package.
	public string appVersion;

	public string UserId { get; private set; }

	void Start()
	{
		DontDestroyOnLoad(gameObject);
		if (!PlayerPrefs.HasKey("Kontagent_UID"))
			PlayerPrefs.SetString("Kontagent_UID", Guid.NewGuid().ToString("N"));
		UserId = PlayerPrefs.GetString("Kontagent_UID");
		PlayerPrefs.SetString("Kontagent_AppVersion", appVersion);
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	public void TrackCustomEvent(string name, CustomEventParams parameters)
	{
		Keep("custom " + name + " " + parameters.subtype1 + "/" + parameters.subtype2);
	}

	public void TrackThirdPartyCommunicationClick(string type, ThirdPartyCommunicationClickParams parameters)
	{
		Keep("click " + type + " " + parameters.subtype1 + "/" + parameters.subtype2);
	}

	static void Keep(string line)
	{
		sent.Add(line);
		Debug.Log("Kontagent event " + line);
	}
}
