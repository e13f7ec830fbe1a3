using UnityEngine;

/// <summary>Helpers on game objects.</summary>
public static class Utils
{
	/// <summary>Shows or hides the object's renderers, its children's too unless recursive is false.</summary>
	public static void SetObjectVisible(GameObject obj, bool visible, bool recursive = true)
	{
		Component[] renderers = recursive ? obj.GetComponentsInChildren(typeof(Renderer), true) : obj.GetComponents(typeof(Renderer));
		foreach (Renderer renderer in renderers)
			renderer.enabled = visible;
	}
}
