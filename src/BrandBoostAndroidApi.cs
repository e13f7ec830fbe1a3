/*
 * Forwards each BrandBoostApi call to the Java method of the same lower-camel name on one plugin
 * object, passing arguments through and returning its bool answers.
 */
using UnityEngine;

public class BrandBoostAndroidApi : BrandBoostApi {
	
	private static AndroidJavaObject _plugin;
	
	/// <summary>
	/// Runs once, on first use of the type, to fetch the plugin instance; the class handle is
	/// disposed, but the instance is kept for all later calls.
	/// </summary>
	static BrandBoostAndroidApi()
	{
		using (AndroidJavaClass cls = new AndroidJavaClass("com.veldenia.BrandBoostPlugin")) {
			_plugin = cls.CallStatic<AndroidJavaObject>("instance");
		} 
	}

	public override void Init (string userId, string partnerName, string siteName, string gameName)
	{
		_plugin.Call("init", userId, partnerName, siteName, gameName);
	}
    
	public override bool IsBooted ()
    {
        return _plugin.Call<bool>("isBooted");
    }

	public override void OnShutdown ()
	{
		_plugin.Call("onShutdown");
	}

	public override void MiniShutdown()
	{
		_plugin.Call("miniShutdown");
	}

	public override void RequestVideo ()
	{
		_plugin.Call("requestVideo");
	}

	public override void RetrieveItemKey ()
	{
		_plugin.Call("retrieveItemKey");
	}

	public override void AllowItemKey (string itemKey)
	{
		_plugin.Call("allowItemKey", itemKey);
	}

	public override void Launch ()
	{
		_plugin.Call("launch");
	}

	public override bool IsAvailable ()
	{
		return _plugin.Call<bool>("isAvailable");
	}
}
