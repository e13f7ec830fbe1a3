using System;
using UnityEngine;
using LitJson;

/// <summary>
/// The build's settings: which configuration and store platform this build is, the servers it talks
/// to and its version. Read from Resources/BuildConfiguration.json, the release build's file; a
/// development build is another such file handed in through Instance.
/// </summary>
public class BuildConfiguration
{
	public enum Configuration { Debug, Release }
	public enum Platform { Standard, iPhone, Android, KindleFire, AndroidGoogle }

	public class Settings
	{
		public string abTestManifestUrl;
		public string phantasmUrl;
		public string welcomeBackManifestUrl;
		public string welcomeBackBannersUrl;
		public bool isTestEmailList;
	}

	public Configuration configuration;
	public Platform platform;
	public Settings settings;
	public string VersionString;
	public bool enableCheats;

	public string OSVersionString {
		get { return SystemInfo.operatingSystem; }
	}

	static BuildConfiguration s_instance;
	public static BuildConfiguration Instance {
		get {
			if (s_instance == null) {
				s_instance = FromJson(((TextAsset)Resources.Load("BuildConfiguration", typeof(TextAsset))).text);
			}
			return s_instance;
		}
		set { s_instance = value; }
	}

	public static BuildConfiguration FromJson(string json)
	{
		JsonData data = JsonMapper.ToObject(json);
		BuildConfiguration config = new BuildConfiguration();
		config.configuration = (Configuration)Enum.Parse(typeof(Configuration), (string)data["configuration"]);
		config.platform = (Platform)Enum.Parse(typeof(Platform), (string)data["platform"]);
		config.VersionString = (string)data["version"];
		config.enableCheats = (bool)data["enableCheats"];
		config.settings = JsonMapper.ToObject<Settings>(data["settings"].ToJson());
		return config;
	}
}
