/*
 * Holds a single undo snapshot of a GameGrid: the item grid, the piece queue, the stored piece,
 * the score and any pieces bought since. SetupUndo must run first, because it binds the grid and
 * allocates the buffers. SnapshotGrid records a full state and sets CanUndo. SnapshotNewPiece
 * refreshes the piece queue after a new piece is dealt. PurchaseItem appends bought items.
 * UndoGrid writes everything back and clears CanUndo.
 */
using UnityEngine;


// individual undo
// single copy of the needed info
// When you saved the undo you set canUndo to true
// After undoing you must set can undo to false
// When your state changes you must set can undo to false
// --> This includes redoing stuff later I believe.

public class Undo
{
    private bool canUndo = false;
    public bool CanUndo
    {
        get { return canUndo; }
        set { canUndo = value; }
    }

    
    

    private GamePieces.ID currentPiece;
    private GamePieces.ID oldCurrentPiece;
    private GamePieces.ID stashPiece;

    private GameItemGrid undoList;
    private GameGrid grid;

    private int score;
	private int pointsLostToRobin;

    private int pieceStackCount = 0;
    private GamePieces.ID[] pieceStack;

    private GameItem[] purchaseStack;
    private int purchaseStackCount = 0;

    public void UndoGrid()
    {
        // The grid takes back the saved item grid. Restoring the queue and pieces below depends on
        // this happening first.
        grid.SwapItemGrid(undoList);

        canUndo = false;
        
        grid.PieceStackCount = pieceStackCount;
        for (int l = 0; l < grid.PieceStackCount; ++l)
            grid.SetPieceStackItem(l, pieceStack[l]);

        if (grid.Storage != null)
			grid.Storage.OnDestroy();
        // The old storage item is torn down before a new one is made from the saved id. None means
        // the storage stays empty.
        grid.Storage = stashPiece == GamePieces.ID.None ? null : GameItem.CreateItem(stashPiece);
        grid.NextItem = GameItem.CreateItem(currentPiece);
        // NextItem is set to the latest snapshot piece, then the piece held at SnapshotGrid time
        // is pushed. Purchases are pushed after it in the order they were bought.
        grid.PushPieceAndReplaceNextItem(GameItem.CreateItem(oldCurrentPiece));

        for (int l = 0; l < purchaseStackCount; ++l) {
            grid.PushPieceAndReplaceNextItem (purchaseStack [l]);
		}

        GameState.Instance.Score = score;
        GameState.Instance.PointsLostToRobin = pointsLostToRobin;
        // Reset sets the HUD score straight to the restored score with no easing.
        GameGrid.Instance.hudController.score.Reset();
        GameGrid.Instance.SaveGame(false);

        GridGroundLayer.Instance.DirtyGrid();
        purchaseStackCount = 0;
    }

    public void PurchaseItem(GameItem item)
    {
        // The buffer holds 100 items, set by SetupUndo. It is emptied by each snapshot of a new
        // piece and by each undo.
        purchaseStack [purchaseStackCount++] = item;
    }
    
    public void UpdateUndoStash()
    {
    	//don't update undo stash, this breaks stuff
    }

    public void SnapshotNewPiece()
    {
        // oldCurrentPiece is left untouched here, so UndoGrid still pushes the piece from the last
        // SnapshotGrid.
        currentPiece = grid.NextItem.RenderPiece;
        for (int l = 0; l < grid.PieceStackCount; ++l)
            pieceStack[l] = grid.GetPieceStackItem(l);
        pieceStackCount = grid.PieceStackCount;
        purchaseStackCount = 0;
    }

    public void SnapshotGrid()
    {
        undoList = grid.CloneItemGrid();

        currentPiece = grid.NextItem.RenderPiece;
        oldCurrentPiece = currentPiece;

        score = GameState.Instance.Score;
		pointsLostToRobin = GameState.Instance.PointsLostToRobin;

        if (grid.Storage != null)
            stashPiece = grid.Storage.RenderPiece;
        else
            stashPiece = GamePieces.ID.None;

        canUndo = true;
    }

    public void SetupUndo(GameGrid grid)
    {
        this.grid = grid;
        // The buffer sizes here limit how much can be snapshotted: 100 queued pieces and 100
        // purchases.
        undoList = new GameItemGrid(grid.Width * grid.Height);
        pieceStack = new GamePieces.ID[100];
        purchaseStack = new GameItem[100];
    }

    public void DebugDump()
    {
        for (int l = 0; l < pieceStackCount; ++l)
            Debug.Log("piece stack: " + l + " to " + pieceStack[l]);
        // Purchases are listed newest first.
        for (int l = purchaseStackCount; l > 0; --l)
            Debug.Log("Purchse stack " + purchaseStack[l-1].RenderPiece);
        Debug.Log("Stash piece: " + stashPiece);
        Debug.Log("Current piece: " + currentPiece);
        Debug.Log("In Hand piece: " + oldCurrentPiece);
    }
}
