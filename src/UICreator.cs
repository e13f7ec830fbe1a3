using UnityEngine;

/// <summary>Holds the prefabs that the code builds dialogs from.</summary>
public class UICreator : MonoBehaviour
{
	public static UICreator Instance { get; private set; }

	public GameObject dialogPrefab;

	void Awake()
	{
		Instance = this;
	}
}
