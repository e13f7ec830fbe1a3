/*
 * Moves the object to an edge or the centre of the main orthographic camera's view, in edit mode
 * as well as play mode. Refresh runs on Start and on OnScreenResized, and the gizmo lines show the
 * chosen anchoring.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Anchor : MonoBehaviour {
	
	public enum HAnchor {
		Left,
		Center,
		GridCenter,
		Right,
	};
	
	public enum VAnchor {
		Top,
		Center,
		GridCenter,
		Bottom,
	};
	
	public HAnchor horizontal;
	public VAnchor vertical;

	// Use this for initialization
	void Start () {
		Refresh();
	}
	
	public void OnScreenResized() {
		Refresh();
	}
	
	public void Refresh() {
		var cam = Camera.main;
		// Half extents of the view: with orthographicSize 5 and aspect 1.5, the view spans 7.5
		// either side horizontally and 5 vertically.
		var rangeOffset = new Vector3(cam.orthographicSize * cam.aspect, cam.orthographicSize, 0);
		// Despite its name, topleft holds the minimum x and minimum y. Since world y grows upward,
		// Top reads y from bottomright.
		var topleft = cam.transform.position - rangeOffset;
		var bottomright = cam.transform.position + rangeOffset;
		
		var pos = transform.position;
		switch (horizontal)
		{
		case HAnchor.Left:
			pos.x = topleft.x;
			break;
		case HAnchor.Center:
		// GridCenter is positioned exactly like Center here.
		case HAnchor.GridCenter:
			pos.x = (topleft.x+bottomright.x) / 2f;
			break;
		case HAnchor.Right:
			pos.x = bottomright.x;
			break;
		}
		switch (vertical)
		{
		case VAnchor.Top:
			pos.y = bottomright.y;
			break;
		case VAnchor.Center:
		case VAnchor.GridCenter:
			pos.y = (topleft.y+bottomright.y) / 2f;
			break;
		case VAnchor.Bottom:
			pos.y = topleft.y;
			break;
		}
		// Only x and y are replaced, and z is kept.
		transform.position = pos;
		
	}
	
	void OnDrawGizmos()
	{
		var pos = transform.position;
		
		Gizmos.color = Color.green;
		if (horizontal == HAnchor.Left) Gizmos.DrawLine(pos, pos + Vector3.right);
		if (horizontal == HAnchor.Right) Gizmos.DrawLine(pos, pos + Vector3.left);
		if (horizontal == HAnchor.Center || horizontal == HAnchor.GridCenter) Gizmos.DrawLine(pos + (Vector3.left / 2), pos + (Vector3.right / 2));
		if (vertical == VAnchor.Top) Gizmos.DrawLine(pos, pos + Vector3.down);
		if (vertical == VAnchor.Bottom) Gizmos.DrawLine(pos, pos + Vector3.up);
		if (vertical == VAnchor.Center || vertical == VAnchor.GridCenter) Gizmos.DrawLine(pos + (Vector3.down / 2), pos + (Vector3.up / 2));
	}
}
