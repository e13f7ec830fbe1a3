// Stand-in for the Fuel SDK's "Ignite" events: an event runs from its start to its end time and
// holds one mission, whose rules report their progress. The events come from Events.json in the
// data folder (see the README), else from a test that puts them in IgniteEvent.events; with
// neither there is none.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public enum MissionRuleType { spot, score }

public class MissionRuleData
{
	public MissionRuleType Kind;
	public string Variable;
	public int Target;
	public int Score;
	public float Progress;
}

public class IgniteMission
{
	public Dictionary<string, MissionRuleData> Rules;

	public bool Completed()
	{
		return Rules != null && Rules.Values.All(rule => rule.Progress >= 1f);
	}
}

public class IgniteEvent
{
	public class EventMetadata { public string ImageUrl; }
	public class EventVisualData { public int Score; }

	static readonly Dictionary<string, IgniteEvent> loaded = new Dictionary<string, IgniteEvent>();
	static string loadedFrom;

	public static Dictionary<string, IgniteEvent> events {
		get { Load(); return loaded; }
	}

	internal static void Reset()
	{
		loadedFrom = null;
		loaded.Clear();
	}

	// Reads the data folder's file once: a list of {"id", "start", "end", "imageUrl", "rules": {id:
	// {"kind", "variable", "target", "score", "progress"}}}, the times as local dates.
	static void Load()
	{
		List<object> file = (List<object>)Json.ReadDataFile("Events.json", ref loadedFrom);
		if (file == null)
			return;
		foreach (Dictionary<string, object> item in file) {
			IgniteMission mission = new IgniteMission { Rules = new Dictionary<string, MissionRuleData>() };
			foreach (KeyValuePair<string, object> rule in (Dictionary<string, object>)item["rules"]) {
				Dictionary<string, object> data = (Dictionary<string, object>)rule.Value;
				mission.Rules[rule.Key] = new MissionRuleData {
					Kind = (MissionRuleType)Enum.Parse(typeof(MissionRuleType), (string)data["kind"]),
					Variable = data.ContainsKey("variable") ? (string)data["variable"] : "",
					Target = Convert.ToInt32(data.ContainsKey("target") ? data["target"] : 0),
					Score = Convert.ToInt32(data.ContainsKey("score") ? data["score"] : 0),
					Progress = Convert.ToSingle(data.ContainsKey("progress") ? data["progress"] : 0) };
			}
			IgniteEvent igniteEvent = new IgniteEvent {
				StartTime = DateTime.Parse((string)item["start"], CultureInfo.InvariantCulture),
				EndTime = DateTime.Parse((string)item["end"], CultureInfo.InvariantCulture),
				activity = mission };
			igniteEvent.Metadata.ImageUrl = item.ContainsKey("imageUrl") ? (string)item["imageUrl"] : null;
			loaded[(string)item["id"]] = igniteEvent;
		}
	}

	public DateTime StartTime;
	public DateTime EndTime;
	public object activity;
	public EventMetadata Metadata = new EventMetadata();
	public EventVisualData VisualData = new EventVisualData();

	public bool Active {
		get { return DateTime.Now >= StartTime && DateTime.Now < EndTime; }
	}

	public bool Ended {
		get { return DateTime.Now >= EndTime; }
	}

	/// <summary>The time left, in its largest two units: "2d 3h", "5h 12m", "7m 30s".</summary>
	public string RemainingEndTimeShortString {
		get {
			TimeSpan left = Ended ? TimeSpan.Zero : EndTime - DateTime.Now;
			if (left.TotalDays >= 1)
				return (int)left.TotalDays + "d " + left.Hours + "h";
			if (left.TotalHours >= 1)
				return left.Hours + "h " + left.Minutes + "m";
			return left.Minutes + "m " + left.Seconds + "s";
		}
	}
}

/// <summary>Shows an image the SDK names by URL on this object's renderer.</summary>
public class RemoteAtlas : MonoBehaviour
{
	public IEnumerator Init(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null)
			GetComponent<Renderer>().material.mainTexture = www.texture;
	}
}
