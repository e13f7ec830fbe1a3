using UnityEngine;

/// <summary>
/// Turns the touch into GuiObject calls: each frame the finger's ray from the main camera picks the
/// nearest collider on a layer the camera sees, and the GuiObject on it is told of the press, the
/// moves over it, the leave and the release. While it is pressed, the hit is re-cast on it first,
/// so that it can pass the touch on (a scroll area to its content). The menu key, and the back key (Escape), send OnMenuKeyPressed to every
/// active object.
/// </summary>
public class InputDispatcher : MonoBehaviour
{
	GuiObject pressed;
	GuiObject over;

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Escape)) {
			foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
				go.SendMessage("OnMenuKeyPressed", SendMessageOptions.DontRequireReceiver);
		}

		bool down = Input.GetButton(GameConst.MouseButtonName);
		bool released = Input.GetButtonUp(GameConst.MouseButtonName);
		if (!down && !released)
			return;

		RaycastHit hit;
		GuiObject current = null;
		Camera cam = Camera.main;
		if (cam && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, cam.cullingMask))
			current = hit.collider.GetComponent<GuiObject>();
		else
			hit = new RaycastHit();

		if (Input.GetButtonDown(GameConst.MouseButtonName)) {
			pressed = current;
			over = current;
			if (current) {
				current.OnInputEnter(ref hit);
				current.Recast(ref hit);
				current.OnInputPress();
			}
		}
		else if (down) {
			if (pressed && pressed == current)
				pressed.Recast(ref hit);
			if (over != current) {
				if (over)
					over.OnInputLeave();
				if (current)
					current.OnInputEnter(ref hit);
				over = current;
			}
			if (current)
				current.OnInputMove(ref hit, current == pressed);
		}
		if (released) {
			if (pressed)
				pressed.OnInputRelease(pressed == current);
			if (over && over != pressed)
				over.OnInputLeave();
			pressed = null;
			over = null;
		}
	}
}
