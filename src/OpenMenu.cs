using UnityEngine;

/// <summary>
/// Opens the menu
/// </summary>
public class OpenMenu : MonoBehaviour {
	
	/// <summary>
	/// The object to close before opening the menu.
	/// </summary>
	public GameObject closeObject;

	/// <summary>
	/// The menu object to open.
	/// </summary>
	public GameObject menuObject;

	public void OnMenuKeyPressed() {
		// Ignored while dialogs are disabled, and for the first tutorialDelay seconds of a level
		// that runs the tutorial.
		if (!GameGrid.Instance.allowDialogs || (GameGrid.Instance.runTutorial && Time.timeSinceLevelLoad < GameGrid.Instance.tutorialDelay))
			return;

		if (closeObject != null) {
			// A sliding dialog opens menuObject once it has slid out.
			SlideDialog.Close(closeObject, menuObject);
			return;
		}

		Instantiate(menuObject);
	}
}
