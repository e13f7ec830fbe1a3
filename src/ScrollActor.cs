using UnityEngine;

/// <summary>Moves the scrolled content: at T = 0 it is in place, at T = 1 moved by delta.</summary>
class ScrollActor : MonoBehaviour
{
	public ScrollArea scrollArea;
	public Vector3 delta;

	void LateUpdate()
	{
		if (scrollArea)
			transform.localPosition = delta * scrollArea.T;
	}
}
