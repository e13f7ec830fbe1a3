using UnityEngine;

/// <summary>A nine-grid bar filled to a part of its full width.</summary>
public class ProgressBarNineGridBox : NineGridBox
{
	public float maxWidth = 1f;

	public void SetProgress(float progress)
	{
		width = maxWidth * Mathf.Clamp01(progress);
	}
}
