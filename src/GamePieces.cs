using System;

/// <summary>
/// The pieces of the board. A piece's table in the piece databases is its ID in lower case
/// (ITEM_GRASS is "item_grass").
/// </summary>
public class GamePieces
{
	public enum ID
	{
		None,
		ITEM_GRASS, ITEM_BUSH, ITEM_TREE, ITEM_HUT, ITEM_HOUSE, ITEM_MANSION, ITEM_CASTLE,
		ITEM_FLOATINGCASTLE, ITEM_TRIPLECASTLE,
		ITEM_TOMBSTONE, ITEM_CHURCH, ITEM_CATHEDRAL, ITEM_TREASURE, ITEM_LARGETREASURE,
		ITEM_ROCK, ITEM_MOUNTAIN,
		ITEM_BEAR, ITEM_NINJA, ITEM_ROBINBEAR, ITEM_CRYSTAL, ITEM_BOMB,
		ITEM_LAKE, ITEM_BLOCKPOND, ITEM_CRATE, ITEM_STASH,
		// Seasonal and second looks of the same pieces.
		ITEM_BUSH2, ITEM_TREE2, ITEM_HUT2, ITEM_HOUSE2, ITEM_MANSION2, ITEM_CASTLE2, ITEM_FLOATINGCASTLE2,
		// Store items and decorations.
		ITEM_UNDO, ITEM_UNDO_DISABLED, ITEM_CLOCKTOWER, ITEM_CLOCKTOWER2,
		ITEM_ANIMALS, ITEM_CAT, ITEM_DOG, ITEM_HORSE, ITEM_HORSEARMOUR, ITEM_PIG,
		SKIN_ALLSEASONS, SKIN_AUTUMN, SKIN_WINTER, SKIN_SPRING, SKIN_CANDY,
	}

	/// <summary>Treasures pay coins when touched.</summary>
	public static bool IsTreasure(ID piece)
	{
		return piece == ID.ITEM_TREASURE || piece == ID.ITEM_LARGETREASURE;
	}

	/// <summary>The ID of a table name such as "item_grass"; None when there is no such piece.</summary>
	public static ID FindIDFromName(string name)
	{
		ID piece;
		if (String.IsNullOrEmpty(name) || !Enum.TryParse(name, true, out piece))
			return ID.None;
		return piece;
	}
}
