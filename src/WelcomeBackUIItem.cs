/*
 * Base view for one panel of the dialog: a title, wrapped text, an image mesh and a button that
 * opens the current link.
 */
using UnityEngine;

// helper class to handle the two different views (banner and hints)
public class WelcomeBackUIItem : MonoBehaviour 
{
    public GameObject imageMesh;
    public TextMesh titleMesh;
    public WrapText textMesh;
    public DelegateButton button;
    public string link;

    public void Start()
    {
        if (button != null)
        {
            // The link is read at click time, so it can be set after Start.
            button.buttonPressed += Button_ButtonPressed;
        }
    }

    public void SetContent (string title, string text)
    {
        if (titleMesh != null)
        {
            titleMesh.text = title;
        }
        if (textMesh != null)
        {
            textMesh.text = text;
        }
    }

    public void SetImage (Texture texture)
    {
        // Replaces the material with a copy so that changing its texture leaves the shared asset
        // alone. Each call makes a new copy, which the caller is left to destroy, as WelcomeBackUI
        // does.
        imageMesh.GetComponent<Renderer>().sharedMaterial = Instantiate(imageMesh.GetComponent<Renderer>().sharedMaterial);
        imageMesh.GetComponent<Renderer>().sharedMaterial.mainTexture = texture;
    }

    public void SetImage(Material material)
    {
        // Assigns the given material directly, without copying it.
        imageMesh.GetComponent<Renderer>().sharedMaterial = material;
    }

    private void Button_ButtonPressed(DelegateButton button)
    {
        // With a null or empty link, pressing the button does nothing.
        if (!string.IsNullOrEmpty(link))
        {
            Application.OpenURL(link);
        }
    }
}
