using UnityEngine;

/// <summary>The looks the store shows: a skin's picture, and the sprite of a piece for sale.</summary>
public class GameSkins
{
	/// <summary>The skin's picture under Resources/Store (a blank one where the art is missing).</summary>
	public Material GetStoreMaterial(GamePieces.ID skin)
	{
		return (Material)Resources.Load("Store/" + skin.ToString().ToLower(), typeof(Material));
	}

	public Sprite ResolveItemSprite(GamePieces.ID piece)
	{
		return GameState.Instance.GetSpriteHighlight(piece);
	}
}
