using UnityEngine;

/// <summary>Shows the text of TextID in the current language on this object's TextMesh.</summary>
public class LocalizeText : MonoBehaviour
{
	[SerializeField]
	string textID;

	public string TextID {
		get { return textID; }
		set {
			textID = value;
			Refresh();
		}
	}

	// Shown as soon as it is enabled, so that a script's own text set in its Start stays.
	void OnEnable()
	{
		Localize.Instance.languageChanged += LanguageChanged;
		Refresh();
	}

	void OnDisable()
	{
		Localize.Instance.languageChanged -= LanguageChanged;
	}

	void LanguageChanged(string language)
	{
		Refresh();
	}

	protected virtual string GetLocalisedText()
	{
		return Localize.Instance.GetText(textID);
	}

	public void Refresh()
	{
		WrapText wrap = GetComponent<WrapText>();
		if (wrap)
			wrap.text = GetLocalisedText();
		else
			GetComponent<TextMesh>().text = GetLocalisedText();
	}
}
