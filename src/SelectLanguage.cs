/*
 * Button that sets the app language to its language field. It records a custom event only when the
 * language actually changes, then slides closeObject out if it has a SlideDialog, or else destroys
 * it.
 */
using UnityEngine;

public class SelectLanguage : PushButton
{
	public string language;
	public TextMesh description;
	public GameObject closeObject;
	
	public override void DoButtonAction ()
	{
		if (Localize.Instance.CurrentLanguage != this.language)
		{
			// Hyphens become underscores in the event name, so "pt-BR" gives
			// "language_application_pt_BR".
			KontagentApi.Instance.TrackCustomEvent("language_application_" + language.Replace("-", "_"), new KontagentApi.CustomEventParams()
			                        {
				subtype1 = "language",
				subtype2 = "application"
			});
		}
		Localize.Instance.CurrentLanguage = language;		

		
		if(closeObject != null)
		{
			SlideDialog s = closeObject.GetComponent(typeof(SlideDialog)) as SlideDialog;
			if(s != null)
			{
				s.CloseDialog();
			}
			else
			{
				DestroyObject(closeObject);
			}
		}

        base.DoButtonAction();
	}
	

	
	public override void InitializeButtonState()
	{
		description.text = Localize.Instance.GetLanguageName(language);
		
		base.InitializeButtonState();
	}
}
