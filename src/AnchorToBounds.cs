/*
 * Snaps the object to an edge or the centre of another Renderer's world-space bounds, chosen
 * separately per axis. None leaves that axis as it is. In this class, Refresh runs only on Start.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnchorToBounds : MonoBehaviour {

	public enum HAnchor {
		Left,
		Center,
		Right,
		None,
	};
	
	public enum VAnchor {
		Top,
		Center,
		Bottom,
		None,
	};
	
	public Renderer anchor;
	public HAnchor horizontal;
	public VAnchor vertical;

	// Use this for initialization
	void Start () {
		Refresh();
	}
	
	public void Refresh() {
		
		var min = anchor.bounds.min;
		var max = anchor.bounds.max;
		
		var pos = transform.position;
		switch (horizontal)
		{
		case HAnchor.Left:
			pos.x = min.x;
			break;
		case HAnchor.Center:
			pos.x = (min.x+max.x) / 2f;
			break;
		case HAnchor.Right:
			pos.x = max.x;
			break;
		}
		switch (vertical)
		{
		case VAnchor.Top:
			// Top uses the maximum y, because world y grows upward.
			pos.y = max.y;
			break;
		case VAnchor.Center:
			pos.y = (min.y+max.y) / 2f;
			break;
		case VAnchor.Bottom:
			pos.y = min.y;
			break;
		}
		transform.position = pos;
		
	}
	
	void OnDrawGizmos()
	{
		var pos = transform.position;
		
		Gizmos.color = Color.cyan;
		if (horizontal == HAnchor.Left) Gizmos.DrawLine(pos, pos + Vector3.right);
		if (horizontal == HAnchor.Right) Gizmos.DrawLine(pos, pos + Vector3.left);
		if (horizontal == HAnchor.Center) Gizmos.DrawLine(pos + (Vector3.left / 2), pos + (Vector3.right / 2));
		if (vertical == VAnchor.Top) Gizmos.DrawLine(pos, pos + Vector3.down);
		if (vertical == VAnchor.Bottom) Gizmos.DrawLine(pos, pos + Vector3.up);
		if (vertical == VAnchor.Center) Gizmos.DrawLine(pos + (Vector3.down / 2), pos + (Vector3.up / 2));
	}
}
