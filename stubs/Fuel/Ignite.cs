// Stand-in for the Fuel SDK's "Ignite" events: an event runs from its start to its end time and
// holds one mission, whose rules report their progress. The SDK has no event unless a test puts
// one in IgniteEvent.events.
using System;
using System.Collections;
using System.Collections.Generic;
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

	public static readonly Dictionary<string, IgniteEvent> events = new Dictionary<string, IgniteEvent>();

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
