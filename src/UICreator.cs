using UnityEngine;

/// <summary>Holds the prefabs that the code builds dialogs from.</summary>
public class UICreator : MonoBehaviour
{
	public static UICreator Instance { get; private set; }

	public GameObject dialogPrefab;
	public GameObject signInFailure;

	void Awake()
	{
		Instance = this;
	}
}
