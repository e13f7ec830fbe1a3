using UnityEngine;

/// <summary>
/// Draws rank badges from the rank atlas, one patch an ID. The IDs are the rank table's names, in
/// the order of its thresholds.
/// </summary>
public class Ranking : SpriteRender
{
	public enum ID
	{
		item_rank_plains_outline,
		item_rank_field_outline,
		item_rank_forest_outline,
		item_rank_farmland_outline,
		item_rank_village_outline,
		item_rank_town_outline,
		item_rank_boomtown_outline,
		item_rank_city_outline,
		item_rank_metropolis_outline,
		item_rank_capital_outline,
		item_rank_megalopolis_outline,
		None
	}

	// The atlas holds the badges four to a row, each a quarter of its width and height.
	static Rect[] uvRect = CreateUVRects();

	static Rect[] CreateUVRects()
	{
		Rect[] rects = new Rect[(int)ID.None];
		for (int i = 0; i < rects.Length; i++) {
			float x = (i % 4) * 0.25f, y = (i / 4) * 0.25f;
			// As in the other atlases, width and height hold the far edges.
			rects[i] = new Rect(x, y, x + 0.25f, y + 0.25f);
		}
		return rects;
	}

	public static int Length {
		get { return uvRect.Length; }
	}

	public bool DrawSprite(Ranking.ID id, float x1, float y1, float x2, float y2)
	{
		return AddSprite(x1, y1, x2, y2, 0f, ref uvRect[(int)id]);
	}
}
