/*
 * Assigns the player to A/B test groups from a downloaded JSON manifest and keeps those
 * assignments in PlayerPrefs. In Awake the stored manifest expiry is read, and if it is missing or
 * has passed, the manifest is fetched in a coroutine. Each entry in the manifest's "tests" list
 * whose version exceeds the stored version draws a random group, and "check_interval" pushes the
 * expiry forward. GetGroup reads an in-memory cache and falls back to PlayerPrefs, while SetGroup
 * writes both and refreshes PhantasmBinding's shared fields. The static instance is only set in
 * Awake, so the console command relies on Awake having run.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public class ABTest : MonoBehaviour {
	/// <summary>
	/// Values are ordered so that each level enables itself and every lower level, and Silent
	/// disables all logging.
	/// </summary>
	public enum LogLevel {
		Silent = 0,
		Error = 1,
		Warning = 2,
		Trace = 3,
	}
	
	private const string prefManifestExpiry = "ABTest_ManifestExpiry";
    /// <summary>
    /// The group and version keys are prefixes with the test name appended, e.g. "ABTestGroup_" +
    /// test.
    /// </summary>
    private const string prefTestGroup = "ABTestGroup_";
	private const string prefTestVersion = "ABTestVersion_";
	
	public static ABTest instance;
	
	private string manifestUrl;
	public bool ignoreManifestExpiry;
	public LogLevel logLevel = LogLevel.Warning;
	
	private DateTime manifestExpiryDate;
	
	public string debugTest;
	public string debugGroup;
	public bool debugTestGroupEnabled;
	
	/// <summary>
	/// Maps test name to group name. It is filled by SetGroup, lazily by GetGroup from PlayerPrefs,
	/// and by the debug override.
	/// </summary>
	private Dictionary<string, string> m_Groups = new Dictionary<string, string>();
	
	[CUDLR.Command("set abtest", "params: test name, group name", true)]
	public static void CUDLR_SetABTest(string[] cudlrParams)
    {
        // Exactly two arguments are expected, test name then group name. Any other count logs the
        // usage and changes nothing.
        if (cudlrParams.Length != 2)
        {
            Debug.Log("set abgroup usage: \"test name\" \"group name\"", instance.gameObject);
            return;
        }
        var testName = cudlrParams[0];
        var groupName = cudlrParams[1];
        Debug.Log("putting user in group " + groupName + " for test " + testName);
        instance.SetGroup(testName, groupName);
    }
    
	public DateTime ManifestExpiryDate
	{
		get
		{
			return manifestExpiryDate;
		}
		set
		{
			manifestExpiryDate = value;
			// Written with DateTime.ToString and read back in Awake with DateTime.TryParse, and a
			// value that fails to parse counts as no expiry.
			PlayerPrefs.SetString(prefManifestExpiry, value.ToString());
		}
	}
	
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(gameObject);
		instance = this;
		manifestUrl = BuildConfiguration.Instance.settings.abTestManifestUrl;
		
		if (debugTestGroupEnabled && BuildConfiguration.Instance.configuration == BuildConfiguration.Configuration.Debug)
		{
			// The debug group is set only in the cache, not in PlayerPrefs, so it lasts for this
			// session unless a manifest update calls SetGroup for the same test.
			m_Groups[debugTest] = debugGroup;
		}
		
		if (ignoreManifestExpiry || !PlayerPrefs.HasKey(prefManifestExpiry) || !DateTime.TryParse(PlayerPrefs.GetString(prefManifestExpiry), out manifestExpiryDate))
		{
			LogWarning("ABTest: No expiry date for manifest, will download immediately");
			// Midnight today lies in the past for the rest of the day, so the check below starts a
			// download.
			manifestExpiryDate = DateTime.Today;
		}
		
		if (DateTime.Now > manifestExpiryDate)
		{
			// When the expiry is still in the future, Awake downloads nothing this session.
			UpdateManifest();
		}
		else
		{
			LogTrace("WelcomeBackApi: Manifest expires at " + manifestExpiryDate.ToString());
		}
	}
	
	public IEnumerable<string> Groups
	{
		get
		{
			return m_Groups.Keys;
		}
	}
	
	public string GetGroup(string test)
	{
		string value;
		if (m_Groups.TryGetValue(test, out value))
		{
			return value;
		}
		else if (PlayerPrefs.HasKey(prefTestGroup + test))
		{
			m_Groups[test] = PlayerPrefs.GetString(prefTestGroup + test);
			PhantasmBinding.UpdateABTestCommonFields();
			return m_Groups[test];
		}
		
		// An empty string means the test is neither cached nor stored. A test whose draw picked no
		// group is also stored as empty.
		return string.Empty;
	}
	
	public void SetGroup(string test, string value)
	{
		m_Groups[test] = value;
		PlayerPrefs.SetString(prefTestGroup + test, value);
		PhantasmBinding.UpdateABTestCommonFields();
	}
	
	public void UpdateManifest()
	{
		if (string.IsNullOrEmpty(manifestUrl))
		{
			LogWarning("ABTest: Not updating manifest, no URL set");
			return;
		}
		LogTrace("ABTest: Updating manifest file from " + manifestUrl);
		var www = new WWW(manifestUrl);
        // The coroutine yields on the WWW until the request completes.
        StartCoroutine(WaitForManifest(www));
	}
	
	IEnumerator WaitForManifest(WWW www)
	{
        yield return www;
        
        if (www.error != null)
        {
            LogError("ABTest: Error downloading manifest: " + www.error);
            // Only the field moves one hour later; the property is bypassed, so the stored expiry
            // is unchanged and nothing here schedules a retry.
            manifestExpiryDate = manifestExpiryDate.AddHours(1);
        }
		else
		{
        	LogTrace("ABTest: Downloaded new manifest");
			
			UpdateManifestFromString(www.text, true);
		}
	}
	
	void UpdateCheckInterval(double checkInterval)
	{
		// The new expiry counts from the later of the current expiry and now, e.g. an expiry
		// already passed with an interval of 3600 gives now plus one hour, saved through the
		// property.
		if (manifestExpiryDate < DateTime.Now)
		{
			manifestExpiryDate = DateTime.Now;
		}
		ManifestExpiryDate = manifestExpiryDate.AddSeconds(checkInterval);
		LogTrace("ABTest: check interval is " + checkInterval + ", setting expiry date to " + manifestExpiryDate.ToString());
	}
	
	void UpdateManifestFromString(string manifestJson, bool updateExpiry)
	{
		// The JSON parser yields numbers as either double or long, which is why every numeric read
		// checks both types.
		var manifest = Json.Deserialize(manifestJson) as Dictionary<string, object>;
		if (manifest == null)
		{
			LogError("ABTest: Manifest is not a JSON object");
			return;
		}
		
		object tests;
		if (manifest.TryGetValue("tests", out tests))
		{
			UpdateTests(tests as List<object>);
		}
		
		object checkInterval;
		// The interval is in seconds. It is applied only when updateExpiry is set, and values that
		// are not numbers are ignored.
		if (updateExpiry && manifest.TryGetValue("check_interval", out checkInterval))
		{
			if (checkInterval is double)
			{
				UpdateCheckInterval((double)checkInterval);
			}
			else if (checkInterval is long)
			{
				UpdateCheckInterval((long)checkInterval);
			}
		}
	}
	
	void UpdateTests(List<object> testList)
	{
		LogTrace("ABTest: Adding " + testList.Count + " tests");
		foreach (var testObject in testList)
		{
			if (!(testObject is Dictionary<string, object>))
			{
				LogError("ABTest: Invalid test object");
			}
			else
			{
				// Each test needs a numeric "version" and a string "id". Both getters run, so both
				// problems are logged before the test is skipped.
				var test = testObject as Dictionary<string, object>;
				var hasError = false;
				var version = GetInt(test, "version", ref hasError);
				var testName = GetString(test, "id", ref hasError);
				if (!hasError)
				{
					// A group is drawn only when the manifest version is greater than the stored
					// one (default 0), so a test is redrawn only after its version is raised.
					if (version > PlayerPrefs.GetInt(prefTestVersion + testName, 0))
					{
						LogTrace("ABTest: Updating test " + testName);
						object groups;
						if (test.TryGetValue("groups", out groups))
						{
							UpdateTestGroups(testName, groups as List<object>, ref hasError);
							if (!hasError)
							{
								// The version is saved only after a successful assignment, so a
								// test with no "groups" key or a bad group is tried again with the
								// next manifest.
								PlayerPrefs.SetInt(prefTestVersion + testName, version);
							}
						}
					}
					else
					{
						LogTrace("ABTest: No need to update test " + testName);
					}
				}
			}
		}
	}
	
	void UpdateTestGroups(string test, List<object> groupList, ref bool hasError)
	{
		string chosenGroup = string.Empty;
		foreach (var groupObject in groupList)
		{
			if (!(groupObject is Dictionary<string, object>))
			{
				LogError("ABTest: Invalid group object");
			}
			else
			{
				var group = groupObject as Dictionary<string, object>;
				var p = GetDouble(group, "p", ref hasError);
				var groupName = GetString(group, "group", ref hasError);
				LogTrace("Group " + groupName + " p=" + p);
				// Each group gets a fresh Random.value against its own p, in list order, and the
				// first hit wins. With A p=0.5 and B p=0.5, A wins 50%, B 25%, and no group 25%.
				if (!hasError && UnityEngine.Random.value < p)
				{
					chosenGroup = groupName;
					break;
				}
			}
		}
		// An error in any group examined before a hit leaves the test unassigned. Groups after the
		// chosen one are never read.
		if (!hasError)
		{
			LogTrace("Assigned test " + test + " to group " + chosenGroup);
			// The result is stored even when it is empty, meaning no group was hit.
			SetGroup(test, chosenGroup);
        	if(null != KontagentApi.Instance)
			{
				// The event name joins test and group, e.g. "abtest_" + test + "_" + group.
				KontagentApi.Instance.TrackCustomEvent(("abtest_" + test + "_" + chosenGroup), new KontagentApi.CustomEventParams{subtype1 = "abtest", subtype2 = test});
			}
			else
			{
				LogWarning("Failed to send Kontagent event for AB Test change, because Kontagent API is not yet loaded.");
			}
		}
	}
	
	/// <summary>
	/// The hasError flag is only ever set, never cleared, so a single flag collects failures across
	/// several reads.
	/// </summary>
	string GetString(Dictionary<string, object> dict, string key, ref bool hasError)
	{
		object value;
		if (dict.TryGetValue(key, out value) && value is string)
		{
			return (string)value;
		}
		LogError("ABTest: '" + key + "' is not defined or is not a valid string");
		hasError = true;
		return string.Empty;
	}
	
	int GetInt(Dictionary<string, object> dict, string key, ref bool hasError)
	{
		object value;
		if (dict.TryGetValue(key, out value))
		{
			if (value is double)
			{
				// A fractional number is truncated toward zero, e.g. 2.9 gives 2.
				return (int)(double)value;
			}
			else if (value is long)
			{
				return (int)(long)value;
			}
		}
		LogError("ABTest: '" + key + "' is not defined or is not a valid number");
		hasError = true;
		return 0;
	}
	
	double GetDouble(Dictionary<string, object> dict, string key, ref bool hasError)
	{
		object value;
		if (dict.TryGetValue(key, out value))
		{
			if (value is double)
			{
				return (double)value;
			}
			else if (value is long)
			{
				return (long)value;
			}
		}
		LogError("ABTest: '" + key + "' is not defined or is not a valid number");
		hasError = true;
		return 0;
	}
	
	/// <summary>
	/// Reads the key as a string and parses it. On failure it returns the current time with
	/// hasError set.
	/// </summary>
	DateTime GetDate(Dictionary<string, object> dict, string key, ref bool hasError)
	{
		var str = GetString(dict, key, ref hasError);
		DateTime d;
		if (DateTime.TryParse(str, out d))
		{
			return d;
		}
		LogError("ABTest: '" + key + "' is not a valid date");
		hasError = true;
		return DateTime.Now;
	}
	
	void LogTrace(object s)
	{
		if (logLevel >= LogLevel.Trace)
		{
			Debug.Log(s);
		}
	}
	
	void LogWarning(object s)
	{
		if (logLevel >= LogLevel.Warning)
		{
			Debug.LogWarning(s);
		}
	}
	
	void LogError(object s)
	{
		if (logLevel >= LogLevel.Error)
		{
			Debug.LogError(s);
		}
	}
}
