using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Darkens the board behind the dialogs that ask for it: shown while at least one of them is
/// open, placed just behind the nearest of them. Its collider keeps touches from the board. A
/// highlight leaves a lit window, through which touches pass.
/// </summary>
public class DarkenScreen : MonoBehaviour
{
	List<GameObject> owners = new List<GameObject>();

	public Rect Highlight { get; private set; }

	/// <summary>Lights the window, in world space, and lets touches through.</summary>
	public void SetupHighlightWorldSpace(float x, float y, float w, float h)
	{
		Highlight = new Rect(x, y, w, h);
		GetComponent<Collider>().enabled = false;
	}

	/// <summary>Hidden whoever asked for it, and without a highlight.</summary>
	public void Disable()
	{
		owners.Clear();
		Highlight = new Rect();
		GetComponent<Collider>().enabled = true;
		gameObject.SetActive(false);
	}

	public void Show(GameObject dialog)
	{
		owners.Remove(dialog);
		owners.Add(dialog);
		Refresh();
	}

	public void Hide(GameObject dialog)
	{
		owners.Remove(dialog);
		Refresh();
	}

	void Refresh()
	{
		owners.RemoveAll(owner => owner == null);
		gameObject.SetActive(owners.Count > 0);
		if (owners.Count > 0) {
			Vector3 position = transform.position;
			position.z = owners[owners.Count - 1].transform.position.z + 0.5f;
			transform.position = position;
		}
	}
}
