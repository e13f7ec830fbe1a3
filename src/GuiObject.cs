using UnityEngine;

/// <summary>
/// Adds this component under "User Interfaces" in the editor's Add Component menu; has no effect at
/// runtime.
/// </summary>
[AddComponentMenu("User Interfaces/GUI Object")]

public class GuiObject : MonoBehaviour
{
    // Called on each update when the user is pressing it with their finger
    public virtual void Recast(ref RaycastHit hit)
    {
    }

    // Called when the user's touch moves over the control
    public virtual void OnInputEnter(ref RaycastHit hit)
    {
    }

    // Called when user's touch moves over the control
    public virtual void OnInputMove(ref RaycastHit hit, bool pressed)
    {
    }

    // Called when the user's touch leaves the control after touching it
    public virtual void OnInputLeave()
    {
    }

    // Called when the user's finger touches the control
    public virtual void OnInputPress()
    {
    }

    // Called when the user stops touching the control
    public virtual void OnInputRelease(bool releasedOverObject)
    {
    }
}
