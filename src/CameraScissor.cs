using UnityEngine;

/// <summary>
/// Keeps a scroll area's camera looking as the master camera does, so the content it shows lies
/// where the touches on the area are re-cast; what it draws is clipped to the area.
/// </summary>
public class CameraScissor : MonoBehaviour
{
	public GameObject scrollArea;
	public Camera masterCamera;

	void LateUpdate()
	{
		if (!masterCamera)
			return;
		Camera scissored = GetComponent<Camera>();
		scissored.orthographic = masterCamera.orthographic;
		scissored.orthographicSize = masterCamera.orthographicSize;
		transform.position = masterCamera.transform.position;
	}
}
