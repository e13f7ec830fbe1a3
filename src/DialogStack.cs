using System.Collections.Generic;
using UnityEngine;

/// <summary>The dialogs open one over another: only the top one shows; closing it shows the one below.</summary>
public class DialogStack : MonoBehaviour
{
	public static DialogStack instance;

	List<GameObject> dialogs = new List<GameObject>();

	void Awake()
	{
		instance = this;
	}

	public void Push(GameObject dialog)
	{
		dialogs.RemoveAll(open => open == null);
		if (dialogs.Count > 0)
			dialogs[dialogs.Count - 1].SetActive(false);
		dialogs.Add(dialog);
	}

	public void Pop(GameObject dialog)
	{
		dialogs.Remove(dialog);
		dialogs.RemoveAll(open => open == null);
		if (dialogs.Count > 0)
			dialogs[dialogs.Count - 1].SetActive(true);
	}
}
