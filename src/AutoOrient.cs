/*
 * Moves this object to one of four configured positions and Z-axis rotations, chosen by
 * GameState's landscape and HD-display flags. Start and Update both call DoOrientation, so the
 * choice is re-applied every frame. DoOrientation picks the set and passes it to SetOrientation.
 * SetOrientation records the values it last applied and then writes the position, world or local
 * depending on localPosition, always keeping the transform's current z.
 */
using UnityEngine;

// detect changes in resolution or orientation and adjust position accordingly
public class AutoOrient : MonoBehaviour
{
    public DeviceOrientation forceOrientation = DeviceOrientation.Unknown;

    public Vector3 portraitPosition;
    public float portraitRotation;
    public Vector3 portraitScale = Vector3.one;

    public Vector3 landscapePosition;
    public float landscapeRotation;
    public Vector3 landscapeScale = Vector3.one;

    public Vector3 portraitPositioniPhone;
    public Vector3 portraitScaleiPhone = Vector3.one;

    public Vector3 landscapePositioniPhone;
    public Vector3 landscapeScaleiPhone = Vector3.one;

    private Vector3 lastPosition;
    private Vector3 lastScale;
    private float lastRotation;

    public bool localPosition = false;
	
    void SetOrientation(Vector3 pos, Vector3 scale, float rotation)
    {
		// The incoming z is overwritten with the recorded z, so z never counts as a change. The
		// transform's own z is restored further down.
		pos.z = lastPosition.z;
        if (lastPosition == pos && lastScale == scale && rotation == lastRotation)
            return;

        lastPosition = pos;
        lastScale = scale;
        lastRotation = rotation;
		
		if (localPosition)
		{
			pos.z = gameObject.transform.localPosition.z;
	        gameObject.transform.localPosition = pos;
		}
		else
		{
			pos.z = gameObject.transform.position.z;
	        gameObject.transform.position = pos;
		}
    	
        // Rotation is in degrees about the Z axis and is always a world-space rotation, even when
        // localPosition is set.
        gameObject.transform.rotation = Quaternion.AngleAxis(rotation, Vector3.forward);
    }
	
    void DoOrientation()
	{
		// No configured rotation equals float.MaxValue, so the early return in SetOrientation can
		// never fire and the transform is rewritten on every call.
		lastRotation = float.MaxValue; // HACK: ALWAYS REDO ORIENTATION.
		if (GameState.IsLandscape)
        {		
			if (GameState.IsHDDisplay)
			{
				SetOrientation(landscapePosition, landscapeScale, landscapeRotation);
			}
			else
			{
				SetOrientation(landscapePositioniPhone, landscapeScaleiPhone, landscapeRotation);
			}
		}
        else
        {
			if (GameState.IsHDDisplay)
			{
				SetOrientation(portraitPosition, portraitScale, portraitRotation );	
			}
			else
			{
				SetOrientation(portraitPositioniPhone, portraitScaleiPhone, portraitRotation);
			}
		}
    }
	
    void Start()
    {
        // Seeds the cache with values that cannot match the first request, so the first
        // DoOrientation always applies.
        lastRotation = float.MaxValue;
        lastPosition = Vector3.one;
        lastScale = Vector3.zero;
        DoOrientation();
    }


    void Update()
    {
        DoOrientation();
    }
}
