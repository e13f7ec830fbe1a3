// The engine's bridge to the device's Java classes. On this stand-in device the game's Java plugins
// are small C# stand-ins, found by class name in plugins; each answers a static call by method name.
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
		};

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
}
