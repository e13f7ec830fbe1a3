/*
 * Holds inspector-set viewport rectangles per orientation and display type, plus a material.
 */
using UnityEngine;

/// Camera viewport box properties
public class AutoOrientViewport : MonoBehaviour
{
	public Rect portraitHD;
	public Rect landscapeHD;
	
	public Rect portraitIPhone;
	public Rect landscapeIPhone;
	
	public Material renderTargetMaterial;
}
