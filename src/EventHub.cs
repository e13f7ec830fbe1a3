using System;
using System.Collections.Generic;

/// <summary>Keys of the game's flow.</summary>
public enum GameFlowEvents
{
	OnGameStart
}

/// <summary>Keys of the tournament service.</summary>
public enum PropellerEvents
{
	OnChallengeCountUpdated
}

/// <summary>Passes an event raised under a key to every listener of that key.</summary>
public static class EventHub
{
	static Dictionary<object, List<Action<object>>> s_listeners = new Dictionary<object, List<Action<object>>>();

	public static void StartListeningForEvent(object key, Action<object> listener)
	{
		List<Action<object>> listeners;
		if (!s_listeners.TryGetValue(key, out listeners)) {
			listeners = new List<Action<object>>();
			s_listeners[key] = listeners;
		}
		listeners.Add(listener);
	}

	public static void StopListeningWith(Action<object> listener)
	{
		foreach (List<Action<object>> listeners in s_listeners.Values)
			listeners.RemoveAll(l => l == listener);
	}

	public static void RaiseEvent(object key, object payload)
	{
		List<Action<object>> listeners;
		if (s_listeners.TryGetValue(key, out listeners)) {
			foreach (Action<object> listener in listeners.ToArray())
				listener(payload);
		}
	}
}
