using UnityEngine;

/// <summary>
/// The piece on one cell of the grid, in the stash or in hand. An empty cell holds an item of
/// GamePieces.ID.None. A drawn item shows as an object under the grid at its cell.
/// </summary>
public class GameItem
{
	GamePieces.ID piece;
	GameObject view;
	internal int x, y;

	public static GameItem CreateItem(GamePieces.ID piece)
	{
		GameItem item = new GameItem();
		item.piece = piece;
		if (item.IsBear)
			item.Bear = new Bear();
		return item;
	}

	public GamePieces.ID Piece {
		get { return piece; }
	}

	// The piece as it is drawn, and as a save or an undo makes it again.
	public GamePieces.ID RenderPiece {
		get { return piece; }
	}

	public bool IsEmpty {
		get { return piece == GamePieces.ID.None; }
	}

	public bool IsBear {
		get { return piece == GamePieces.ID.ITEM_BEAR || piece == GamePieces.ID.ITEM_NINJA || piece == GamePieces.ID.ITEM_ROBINBEAR; }
	}

	public bool IsNinja {
		get { return piece == GamePieces.ID.ITEM_NINJA; }
	}

	public Bear Bear { get; private set; }

	public bool IsAnimating {
		get { return Bear != null && Bear.AnimateBear(); }
	}

	/// <summary>Shows the piece at its cell of the grid.</summary>
	public void DrawItem()
	{
		GameGrid grid = GameGrid.Instance;
		if (IsEmpty || grid == null)
			return;
		if (!view) {
			view = new GameObject(piece.ToString());
			view.transform.parent = grid.transform;
			view.AddComponent<MeshFilter>();
			view.AddComponent<MeshRenderer>().sharedMaterial = GameState.Instance.ResolveMaterial(RenderPiece);
		}
		Vector3 pos = grid.GetGridPos(x, y);
		pos.z = grid.ZDepthForRow(y);
		view.transform.localPosition = pos;
	}

	/// <summary>Called when the item leaves the board: its view goes with it.</summary>
	public void OnDestroy()
	{
		if (view)
			Object.Destroy(view);
		view = null;
	}
}
