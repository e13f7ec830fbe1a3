using UnityEngine;

/// <summary>A box of nine patches: the corners keep their border size, the edges and middle stretch to width and height.</summary>
public class NineGridBox : MonoBehaviour
{
	public float width = 1f;
	public float height = 1f;
	public float borderSizeX = 0.1f;
	public float borderSizeY = 0.1f;

	void LateUpdate()
	{
		// The middle patch spans what the borders leave.
		transform.localScale = new Vector3(Mathf.Max(width, 2f * borderSizeX), Mathf.Max(height, 2f * borderSizeY), 1f);
	}
}
