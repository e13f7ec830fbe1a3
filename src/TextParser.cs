using System;
using System.Collections.Generic;

/// <summary>Breaks a text into lines of at most width characters, at word ends.</summary>
public class TextParser
{
	List<string> lines = new List<string>();

	public TextParser(string text, int width)
	{
		string line = "";
		foreach (string word in text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
			if (line.Length > 0 && line.Length + 1 + word.Length > width) {
				lines.Add(line);
				line = word;
			}
			else
				line = line.Length > 0 ? line + " " + word : word;
		}
		lines.Add(line);
	}

	public int NumLines {
		get { return lines.Count; }
	}

	public string GetLine(int index)
	{
		return lines[index];
	}
}
