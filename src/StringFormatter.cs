/*
 * Replaces %key% tokens in a string using parser callbacks registered on one shared instance.
 * FormatString copies the input into a reusable builder, scans for a '%' and its closing '%', and
 * offers the token, percent signs included, to each parser until one returns a non-null
 * replacement. A token with no closing '%' ends the scan.
 */
using System;
using System.Collections.Generic;

public class StringFormatter {
	/// <summary>
	/// A parser returns null to decline a key; it gets the key by ref and may rewrite the text that
	/// will be replaced.
	/// </summary>
	public delegate String ParseString(ref String key);
	
	private class StringOwner : List.Element {
		public ParseString parser = null;
	}
	
	static private StringFormatter s_formatter = null;
	public static StringFormatter Instance {
		get {
			if (s_formatter == null) {
				s_formatter = new StringFormatter();
			}
			return s_formatter;
		}
	}

	System.Text.StringBuilder sb = new System.Text.StringBuilder(1024);
	List parseList = new List();
	
	public void AddStringParser(ParseString parser) {
		StringOwner so = new StringOwner();
		so.parser = parser;
		parseList.InsertHead(so);
	}
	
	public String FormatString(string s) {
		sb.Length = 0;
		sb.Append(s);
		for (int i = 0; i < sb.Length; i++) {
			if(sb[i] != '%') 
				continue;
			int stop = i+1;
			for(; stop < sb.Length; stop++) {
				if(sb[stop] == '%') 
					break;
			}
			if(stop >= sb.Length || sb[stop] != '%') {
				i = sb.Length;
				continue;
			}
			string key = sb.ToString(i, stop - i + 1);
			if (parseList.ResetEnumeration()) {
				while (parseList.NextEnumeration()) {
					StringOwner owner = parseList.GetCurrentEnumeration() as StringOwner;
			
					if (owner == null) {
						continue;
					}
				
					String replacement = owner.parser(ref key);
					if (replacement != null) {
						// StringBuilder.Replace replaces every occurrence of key in the builder.
						// Moving i to the last inserted character continues the scan after it:
						// "%coins%" at 6 replaced by "250" sets i to 8, and the loop resumes at 9.
						sb.Replace(key, replacement);
						i += replacement.Length - 1;
						break;
					}
				}
			}
		}
			
		return sb.ToString();
	}
}
