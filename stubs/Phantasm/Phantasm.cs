// Stand-in for the Phantasm analytics client: no network. It keeps the user id, the common fields
// and every event it is sent (decorated by the game's send callback) and prints each event. Events
// tracked before the user is identified wait for it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Phantasm
{
	public enum LogLevel { Trace, Warning, Error, Silent }

	/// <summary>One tracked event: its name and fields.</summary>
	public class Event
	{
		public readonly string name;
		public readonly Dictionary<string, object> fields;

		public Event(string name, Dictionary<string, object> fields)
		{
			this.name = name;
			this.fields = fields;
		}

		public object this[string key] {
			get { return fields[key]; }
			set { fields[key] = value; }
		}
	}

	public static Action<Event> SendCallback;
	public static Action HeartbeatCallback;
	public static Action<Dictionary<string, object>> HeartbeatFieldCallback;
	public static LogLevel Verbosity { get; set; } = LogLevel.Warning;
	public static string UserId { get; private set; }
	public static readonly Dictionary<string, object> commonFields = new Dictionary<string, object>();
	public static readonly List<Event> sent = new List<Event>();
	static readonly List<Event> s_pending = new List<Event>();

	public static void Init(string url, string appKey, string version, bool enableLogger, LogLevel verbosity)
	{
		Verbosity = enableLogger ? verbosity : LogLevel.Silent;
		LogTrace("Init " + appKey + " " + version + " for " + url);
	}

	public static void Identify(string userId)
	{
		UserId = userId;
		foreach (Event e in s_pending)
			Send(e);
		s_pending.Clear();
	}

	public static void Set(string key, object value)
	{
		commonFields[key] = value;
	}

	/// <summary>Sends an event: the common fields, then its own, then what the send callback adds.</summary>
	public static void Track(string name, Dictionary<string, object> parameters)
	{
		var fields = new Dictionary<string, object>(parameters);
		fields["time"] = UnixTimestamp();
		Event e = new Event(name, fields);
		if (UserId == null)
			s_pending.Add(e);
		else
			Send(e);
	}

	static void Send(Event e)
	{
		Debug.Log("Phantasm event " + e.name + ": " + string.Join(", ", e.fields.Keys.Where(k => k != "game_snapshot" && k != "time").Select(k => k + "=" + e.fields[k])));
		foreach (var field in commonFields)
			if (!e.fields.ContainsKey(field.Key))
				e.fields[field.Key] = field.Value;
		e.fields["user_id"] = UserId;
		if (SendCallback != null)
			SendCallback(e);
		sent.Add(e);
	}

	public static double UnixTimestamp()
	{
		return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}

	public static void LogTrace(string message)
	{
		if (Verbosity <= LogLevel.Trace)
			Debug.Log("Phantasm: " + message);
	}

	public static void LogTrace(string message, object value)
	{
		LogTrace(message + value);
	}
}
