/// <summary>The items of every cell, row after row; what a snapshot of the board holds.</summary>
public class GameItemGrid
{
	public GameItem[] items;

	public GameItemGrid(int size)
	{
		items = new GameItem[size];
		for (int i = 0; i < size; i++)
			items[i] = GameItem.CreateItem(GamePieces.ID.None);
	}
}
