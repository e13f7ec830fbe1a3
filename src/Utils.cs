using System;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>Helpers on game objects, and the device's identifiers.</summary>
public static class Utils
{
	public static string GenerateTrueGUID()
	{
		return Guid.NewGuid().ToString();
	}

	// The iPhone's identifiers come from the native plugin, which only an iPhone build holds.
	[DllImport("__Internal")]
	static extern string _GetOpenUDID();
	[DllImport("__Internal")]
	static extern string _GetAdvertisingId();
	[DllImport("__Internal")]
	static extern string _GetVendorId();

	public static string GetiOSOpenUDID()
	{
		return _GetOpenUDID();
	}

	public static string GetiOSAdvertisingId()
	{
		return _GetAdvertisingId();
	}

	public static string GetiOSVendorId()
	{
		return _GetVendorId();
	}

	// On Android the engine's device id is the phone's IMEI where the game may read it, else its
	// Android id.
	public static string GetAndroidIMEI()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	public static string GetAndroidID()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	/// <summary>Activates or deactivates the object, and its children too when recursive.</summary>
	public static void SetObjectActive(GameObject obj, bool active, bool recursive)
	{
		if (recursive)
			obj.SetActiveRecursively(active);
		else
			obj.SetActive(active);
	}

	/// <summary>Puts the object and all below it on the layer.</summary>
	public static void SetObjectLayer(GameObject obj, int layer)
	{
		obj.layer = layer;
		foreach (Transform child in obj.transform)
			SetObjectLayer(child.gameObject, layer);
	}

	/// <summary>Shows or hides the object's renderers, its children's too unless recursive is false.</summary>
	public static void SetObjectVisible(GameObject obj, bool visible, bool recursive = true)
	{
		Component[] renderers = recursive ? obj.GetComponentsInChildren(typeof(Renderer), true) : obj.GetComponents(typeof(Renderer));
		foreach (Renderer renderer in renderers)
			renderer.enabled = visible;
	}
}
