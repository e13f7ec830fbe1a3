using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts in the current language, from the table Resources/Text/{language}.txt: a line
/// "Key=Text" each, "\n" for a line break. FormatText fills {0}, {1}... with its arguments.
/// </summary>
public class Localize
{
	public const string DefaultLanguage = "en-US";

	static Localize s_instance;
	public static Localize Instance {
		get {
			if (s_instance == null)
				s_instance = new Localize();
			return s_instance;
		}
	}

	public event Action<string> languageChanged;

	string language;
	Dictionary<string, string> texts;

	Localize()
	{
		CurrentLanguage = PlayerPrefs.GetString("Language", DefaultLanguage);
	}

	public string CurrentLanguage {
		get { return language; }
		set {
			if (value == language)
				return;
			language = value;
			texts = Load(value);
			PlayerPrefs.SetString("Language", value);
			if (languageChanged != null)
				languageChanged(value);
		}
	}

	static Dictionary<string, string> Load(string language)
	{
		Dictionary<string, string> table = new Dictionary<string, string>();
		TextAsset asset = (TextAsset)Resources.Load("Text/" + language, typeof(TextAsset));
		foreach (string line in asset.text.Split('\n')) {
			int split = line.IndexOf('=');
			if (split > 0)
				table[line.Substring(0, split).Trim()] = line.Substring(split + 1).TrimEnd('\r').Replace("\\n", "\n");
		}
		return table;
	}

	public bool HasText(string key)
	{
		return key != null && texts.ContainsKey(key);
	}

	/// <summary>The key itself when the table has no such text.</summary>
	public string GetText(string key)
	{
		string text;
		return key != null && texts.TryGetValue(key, out text) ? text : key;
	}

	/// <summary>A language's name, in that language.</summary>
	public string GetLanguageName(string language)
	{
		return GetText("Language_" + language);
	}

	public string FormatText(string key, params object[] args)
	{
		return String.Format(GetText(key), args);
	}
}
