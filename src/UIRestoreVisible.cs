using UnityEngine;

/// <summary>
/// Shows or hides the object based on if the platform is supported for the Restore button.
/// </summary>
public class UIRestoreVisible : MonoBehaviour
{
    /// <summary>
    /// This starts false, so Awake hides the renderer. It appears on the first Update, except on
    /// Kindle Fire.
    /// </summary>
    private bool isRestoreVisible;

    void Awake()
    {
        Refresh();
    }

    void Update()
    {
        // Check if restore is allowed to be seen
        bool newRestoreVisible = true;
        if (KindleFireAPI.Instance.IsKindleFire())
        {
            newRestoreVisible = false;
        }
        // Refresh runs only when the result changes, not every frame.
        if (isRestoreVisible != newRestoreVisible)
        {
            isRestoreVisible = newRestoreVisible;
            Refresh();
        }
    }

    private void Refresh()
    {
        GetComponent<Renderer>().enabled = isRestoreVisible;

        PushButton button = GetComponent<PushButton>();
        if (button != null)
        {
            // Button activity mirrors the renderer's enabled state.
            button.IsActive = GetComponent<Renderer>().enabled;
        }
    }
}
