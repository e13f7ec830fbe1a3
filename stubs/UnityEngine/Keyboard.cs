// The device's on-screen keyboard: one opens at a time; the host types its text and confirms it.
namespace UnityEngine
{
	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public class TouchScreenKeyboard
	{
		public static bool hideInput;
		public static TouchScreenKeyboard current { get; private set; }

		public string text;
		public bool done;
		public bool wasCanceled;
		public bool active { get { return current == this; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			current = new TouchScreenKeyboard { text = text };
			return current;
		}

		/// <summary>The text typed into the open keyboard, confirmed; false when none is open.</summary>
		public static bool Type(string typed)
		{
			if (current == null)
				return false;
			current.text = typed;
			current.done = true;
			current = null;
			return true;
		}
	}
}
