using UnityEngine;

/// <summary>Draws the pieces of the grid; marked dirty when the board changes under it, redrawn once after.</summary>
public class GridGroundLayer : MonoBehaviour
{
	public static GridGroundLayer Instance { get; private set; }

	bool dirty = true;

	void Awake()
	{
		Instance = this;
	}

	public void DirtyGrid()
	{
		dirty = true;
	}

	void LateUpdate()
	{
		GameGrid grid = GameGrid.Instance;
		if (!dirty || !grid)
			return;
		for (int y = 0; y < grid.Height; y++) {
			for (int x = 0; x < grid.Width; x++)
				grid.GetPiece(x, y).DrawItem();
		}
		dirty = false;
	}
}
