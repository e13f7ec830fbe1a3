/*
 * Picks one of four flags by orientation and display resolution, then shows or hides the object by
 * moving it along z rather than disabling it. Refresh runs on Start and on screen resize, also in
 * edit mode.
 */
using UnityEngine;

/// <summary>
/// Displays if the device is in landscape or portrait.
/// </summary>
[ExecuteInEditMode]
public class UIOrientationVisibility : MonoBehaviour
{
    public bool showInLandscapeSD = true;
    public bool showInPortraitSD = true;
    public bool showInLandscapeHD = true;
    public bool showInPortraitHD = true;

    public void Start()
    {
        Refresh();
    }

    public void OnScreenResized()
    {
        Refresh();
    }

    public void Refresh()
    {
        bool visible = false;
        if (GameState.IsLandscape)
        {
            if (GameState.IsHDDisplay)
            {
                visible = showInLandscapeHD;
            }
            else
            {
                visible = showInLandscapeSD;
            }
        }
        else
        {
            if (GameState.IsHDDisplay)
            {
                visible = showInPortraitHD;
            }
            else
            {
                visible = showInPortraitSD;
            }
        }

        // The object goes to z -1000 when visible and back to z 0 when not, keeping x and y.
        Vector3 pos = transform.position;
        if (visible)
            pos.z = -1000.0f;
        else
            pos.z = 0.0f;
        transform.position = pos;
    }
}
