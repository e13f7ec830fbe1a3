using UnityEngine;

/// <summary>
/// The standard dialog: a title, a text, an image and one button, over the darkened board when
/// enableFade is set. CreateStandardDialog fills it in; a part given nothing is hidden.
/// </summary>
public class DialogBox : MonoBehaviour
{
	public bool enableFade = true;
	public WrapText title;
	public WrapText text;
	public Renderer image;
	public GameObject button;
	public LocalizeText buttonText;

	void Start()
	{
		if (enableFade)
			GameGrid.Instance.darkenBackground.Show(gameObject);
	}

	void OnDestroy()
	{
		if (enableFade && GameGrid.Instance)
			GameGrid.Instance.darkenBackground.Hide(gameObject);
	}

	public void CreateStandardDialog(string titleText, string bodyText, Material imageMaterial, bool showButton)
	{
		title.text = titleText ?? "";
		text.text = bodyText ?? "";
		image.enabled = imageMaterial != null;
		if (imageMaterial != null)
			image.material = imageMaterial;
		button.SetActive(showButton);
	}
}
