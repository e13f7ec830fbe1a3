// The engine's bridge to the device's Java classes. On this stand-in device the game's Java plugins
// are small C# stand-ins, found by class name in plugins; each answers a call by method name, and
// answers back by message (Engine.UnitySendMessage) as native code does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaClass : IDisposable
	{
		public static readonly Dictionary<string, Func<string, object[], object>> plugins = new Dictionary<string, Func<string, object[], object>> {
			// The game's utility plugin: whether the device has a network.
			{ "com.veldenia.AndroidUtilPlugin", (method, args) => method == "isNetworkConnected"
				? (object)(Application.internetReachability != NetworkReachability.NotReachable) : null },
			{ "com.veldenia.BrandBoostPlugin", (method, args) => method == "instance" ? new AndroidJavaObject(BrandBoostPlugin) : null },
			{ "com.veldenia.googlegameservicesinunity.GoogleGameServicesUnityPlayerActivity",
				(method, args) => method == "getInstance" ? new AndroidJavaObject(VideoActivity) : null },
		};

		// The video plugin: it starts up, has a video as soon as one is asked for, and a launch
		// plays it to its end at once. It answers the "BrandBoost" object by message.
		static bool s_videoRequested;
		static object BrandBoostPlugin(string method, object[] args)
		{
			switch (method)
			{
			case "init": Engine.UnitySendMessage("BrandBoost", "onWildTangentInitialised", "true"); break;
			case "requestVideo": s_videoRequested = true; Engine.UnitySendMessage("BrandBoost", "onBrandBoostCampaignReady", "boomtown"); break;
			case "retrieveItemKey": Engine.UnitySendMessage("BrandBoost", "onBrandBoostRetrievedItemKey", "boomtown"); break;
			case "isBooted": return true;
			case "isAvailable": return s_videoRequested;
			case "launch":
				Debug.Log("Video plays");
				Engine.UnitySendMessage("BrandBoost", "onBrandBoostItemReady", "boomtown");
				Engine.UnitySendMessage("BrandBoost", "onBrandBoostClosed", "Success");
				break;
			case "miniShutdown":
			case "onShutdown": s_videoRequested = false; break;
			}
			return null;
		}

		// The activity's video network: a video is there once it is started, and showing one plays it
		// to its end at once. It answers the "Vungle" object by message.
		static bool s_videoNetworkStarted;
		static object VideoActivity(string method, object[] args)
		{
			switch (method)
			{
			case "initVungle": s_videoNetworkStarted = true; break;
			case "isVideoAvailable": return s_videoNetworkStarted;
			case "displayIncentivizedAdvert":
				Debug.Log("Video plays");
				Engine.UnitySendMessage("Vungle", "onVungleAdStart", "");
				Engine.UnitySendMessage("Vungle", "onVungleAdView", "true");
				Engine.UnitySendMessage("Vungle", "onVungleAdEnd", "");
				break;
			}
			return null;
		}

		readonly string m_className;

		public AndroidJavaClass(string className)
		{
			if (!plugins.ContainsKey(className))
				throw new Exception("java.lang.ClassNotFoundException: " + className);
			m_className = className;
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)plugins[m_className](methodName, args);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			plugins[m_className](methodName, args);
		}

		public void Dispose() { }
	}

	/// <summary>An object of the device's Java code; its calls go to the plugin stand-in that made it.</summary>
	public class AndroidJavaObject : IDisposable
	{
		readonly Func<string, object[], object> m_plugin;

		public AndroidJavaObject(Func<string, object[], object> plugin) { m_plugin = plugin; }

		public T Call<T>(string methodName, params object[] args) { return (T)m_plugin(methodName, args); }
		public void Call(string methodName, params object[] args) { m_plugin(methodName, args); }
		public void Dispose() { }
	}
}
