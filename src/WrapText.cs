using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Breaks its text into lines at word ends so no line is wider than width, at most maxLines of
/// them (0 for any number), onto this object's TextMesh.
/// </summary>
public class WrapText : MonoBehaviour
{
	public enum VerticalJustification { Top, Middle, Bottom }

	// The width of one character at a character size of 1, in world units.
	public float characterWidth = 0.1f;
	public float width = 3f;
	public int maxLines;
	public VerticalJustification verticalJustification = VerticalJustification.Middle;

	string unwrapped = "";

	public string text {
		get { return unwrapped; }
		set {
			unwrapped = value ?? "";
			Wrap();
		}
	}

	void Wrap()
	{
		TextMesh mesh = GetComponent<TextMesh>();
		int perLine = Mathf.Max(1, (int)(width / (characterWidth * mesh.characterSize)));
		StringBuilder lines = new StringBuilder();
		int lineCount = 0;
		foreach (string paragraph in unwrapped.Split('\n')) {
			string line = "";
			foreach (string word in paragraph.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
				if (line.Length > 0 && line.Length + 1 + word.Length > perLine) {
					AddLine(lines, line, ref lineCount);
					line = word;
				}
				else
					line = line.Length > 0 ? line + " " + word : word;
			}
			AddLine(lines, line, ref lineCount);
		}
		mesh.text = lines.ToString();
		mesh.anchor = verticalJustification == VerticalJustification.Top ? TextAnchor.UpperCenter
			: verticalJustification == VerticalJustification.Bottom ? TextAnchor.LowerCenter : TextAnchor.MiddleCenter;
	}

	void AddLine(StringBuilder lines, string line, ref int lineCount)
	{
		if (maxLines > 0 && lineCount >= maxLines)
			return;
		if (lineCount > 0)
			lines.Append('\n');
		lines.Append(line);
		lineCount++;
	}
}
