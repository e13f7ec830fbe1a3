/*
 * Stretches sibling components to a fraction of the main camera's view width plus an offset when
 * stretchHorizontal is set. It runs in edit mode, on Start and on OnScreenResized.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnchorBox : MonoBehaviour {
	public bool stretchHorizontal;
	public float stretchHorizontalOffset = 0;
	public float stretchHorizontalFactor = 1;

	// Use this for initialization
	void Start () {
		Refresh();
	}
	
	public void OnScreenResized() {
		Refresh();
	}
	
	public void Refresh() {
		var cam = Camera.main;
		var rangeOffset = new Vector3(cam.orthographicSize * cam.aspect, cam.orthographicSize, 0);
		var nineGrid = GetComponent<NineGridBox>();
		var progressBar = GetComponent<ProgressBarNineGridBox>();
		var boxCollider = GetComponent<BoxCollider>();
		var wrapText = GetComponent<WrapText>();

		if (stretchHorizontal)
		{
			// With orthographicSize 5, aspect 1.5, factor 1 and offset -1, the width is 2 × 7.5 -
			// 1 = 14.
			var width = stretchHorizontalFactor * rangeOffset.x * 2 + stretchHorizontalOffset;

			// A progress bar takes precedence, so a nine-grid box on the same object is left
			// untouched.
			if (progressBar)
			{
				progressBar.maxWidth = width;
			}
			else if (nineGrid)
			{
				nineGrid.width = width;
			}

			if (boxCollider)
			{
				// Only the collider's x size changes.
				var size = boxCollider.size;
				size.x = width;
				boxCollider.size = size;
			}
			
			if (wrapText)
			{
				wrapText.width = width;
			}
		}
	}
}
