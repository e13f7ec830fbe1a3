/*
 * Each frame, sizes the attached NineGridBox from the main orthographic camera's half-extents.
 */
using UnityEngine;

public class LoadingScreenImageScale : MonoBehaviour {

		public void Update() {

		float width = Camera.main.aspect*Camera.main.orthographicSize;
		float height = Camera.main.orthographicSize;
		float aspectRatioBorderSize = Mathf.Min(width, height);

		NineGridBox ninegrid = GetComponent<NineGridBox>();
		ninegrid.borderSizeX = width;
		ninegrid.borderSizeY = height;
		// Aspect 2, size 5 gives width 10, height 5, grid 30 by 20.
		ninegrid.width =  aspectRatioBorderSize*2+width*2;
		ninegrid.height = aspectRatioBorderSize*2+height*2;

		}
}
