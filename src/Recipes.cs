/*
 * Lays out a row of piece sprites under this object that reads as a recipe, such as A + B = C. The
 * row has '+' and '=' symbols between pieces, number badges where repeated pieces are merged, and
 * a localized hint when only one piece is shown. ShowRecipes first destroys the previous row, then
 * counts the non-None entries and decides whether to merge repeats. It then walks the array once,
 * moving pos.x one step right for each object it creates. Hint keys come from the same twelve IDs
 * that HasHelperText accepts.
 */
using UnityEngine;
using VeldeNia;
using VeldeNia.Tiles;
using Point = VeldeNia.Tiles.Point;

public class Recipes : MonoBehaviour
{
	public GameObject sprites;
	public GameObject symbol;
	public GameObject text;
	public float textYOffset;
	public float stepX = 1f;
	public float textYStep = 0.3f;
	public int iPhonePortraitMax = 15;
	public int iPhoneLandscapeMax = 6;
	public int iPadPortraitMax = 15;
	public int iPadLandscapeMax = 15;
	/// <summary>
	/// Objects from the last ShowRecipes call, or null when nothing is shown. The array is sized
	/// count*3+5 because each piece adds at most a count badge, a sprite and an operator, plus one
	/// text block.
	/// </summary>
	private GameObject[] objects;
	
	public bool HasHelperText(GamePieces.ID id)
	{
		switch(id)
		{
		case GamePieces.ID.ITEM_CRYSTAL:
		case GamePieces.ID.ITEM_BEAR:
		case GamePieces.ID.ITEM_TRIPLECASTLE:
		case GamePieces.ID.ITEM_MOUNTAIN:
		case GamePieces.ID.ITEM_BOMB:
		case GamePieces.ID.ITEM_LARGETREASURE:
		case GamePieces.ID.ITEM_NINJA:
		case GamePieces.ID.ITEM_STASH:
		case GamePieces.ID.ITEM_LAKE:
		case GamePieces.ID.ITEM_CRATE:
		case GamePieces.ID.ITEM_ROBINBEAR:
		case GamePieces.ID.ITEM_TREASURE:
			return true;
		default:
			return false;
		}
	}
	
	public void ShowRecipes(GamePieces.ID[] pieces)
	{
		if(objects != null)
		{
			for(int i=0; i<objects.Length; i++)
				DestroyObject(objects[i]);
			objects = null;
		}
		
		int count = 0;
		// Steps are divided by this object's x scale: with localScale.x of 2 and stepX of 1, each
		// placed object moves pos.x by 0.5.
		float invScaleX = 1.0f / transform.localScale.x;
		for(int i=0; i<pieces.Length; i++)
		{
			if(pieces[i] != GamePieces.ID.None)
				count++;
		}
		
		if(count == 0)
			return;

		// Merging is on for exactly two pieces, or when the count exceeds the iPad limit for the
		// current orientation.
		bool combine = count == 2;
		switch(GameState.Instance.Orientation)
		{
		case DeviceOrientation.LandscapeLeft:
		case DeviceOrientation.LandscapeRight:
			if(count > iPadLandscapeMax)
				combine = true;
			break;
		default:
			if(count > iPadPortraitMax)
				combine = true;
			break;
		}
		
		objects = new GameObject[count * 3 + 5];
		Vector3 pos = gameObject.transform.position;
		int k=0;
		for(int i=0; i<pieces.Length; i++)
		{
			if(pieces[i] == GamePieces.ID.None)
				continue;
			
			if(combine)
			{
				// Counts later entries equal to this one, skipping None. If there are repeats, a
				// number badge is placed first and i jumps ahead by combineCount-1, so [A, A] with
				// merging shows '2' and then a single A sprite.
				int combineCount = 1;
				for(int j=i+1; j<pieces.Length; j++)
				{
					if(pieces[j] == GamePieces.ID.None)
						continue;
					
					if(pieces[j] == pieces[i])
						combineCount++;
				}
				
				if(combineCount > 1)
				{
					pos.y += textYOffset;
					objects[k] = Instantiate(symbol, pos, Quaternion.identity);
					pos.y -= textYOffset;
					TextMesh mesh = objects[k].GetComponent(typeof(TextMesh)) as TextMesh;
					objects[k].transform.parent = gameObject.transform;
					k++;
					mesh.text  = combineCount.ToString();
					pos.x += stepX * invScaleX;
					i += (combineCount - 1);
				}
			}
			
			objects[k] = Instantiate(sprites, pos, Quaternion.identity);
			Material material = GameState.Instance.ResolveMaterial(pieces[i]);
			// When the piece has no material, its highlight sprite is drawn onto the instantiated
			// renderer instead.
			if(material == null)
			{
				Sprite sprite = GameState.Instance.GetSpriteHighlight(pieces[i]);
				Renderer meshRenderer = objects[k].GetComponent<Renderer>();
				sprite.ShowOnAtMaxSize(meshRenderer, meshRenderer.transform.localScale.x);
			}
			else
			{
				objects[k].GetComponent<Renderer>().sharedMaterial = material;
			}
			objects[k].transform.parent = gameObject.transform;
			k++;
			pos.x += stepX * invScaleX;
			
			// An operator follows only when the next entry is a piece. It is '=' when that next
			// piece is the last one, and '+' otherwise, so [A, B, C] gives A + B = C.
			if(i + 1 < pieces.Length && pieces[i+1] != GamePieces.ID.None)
			{
				pos.y += textYOffset;
				objects[k] = Instantiate(symbol, pos, Quaternion.identity);
				pos.y -= textYOffset;
				TextMesh mesh = objects[k].GetComponent(typeof(TextMesh)) as TextMesh;
				objects[k].transform.parent = gameObject.transform;
				k++;
				if(i + 2 >= pieces.Length || pieces[i+2] == GamePieces.ID.None)
					mesh.text = "=";
				else mesh.text  = "+";
				pos.x += stepX * invScaleX;
			}
			
			// The hint appears only when the whole recipe is a single piece. IDs not in the switch
			// leave extra empty, but the text object is still created.
			if(count == 1)
			{
				string extra = string.Empty;
				switch(pieces[i])
				{
				case GamePieces.ID.ITEM_LAKE:
					extra = Localize.Instance.GetText("HelpLake");
					break;
				case GamePieces.ID.ITEM_CRATE:
					extra = Localize.Instance.GetText("HelpCrate");
					break;
				case GamePieces.ID.ITEM_CRYSTAL:
					extra = Localize.Instance.GetText("HelpCrystal");
					break;
				case GamePieces.ID.ITEM_BEAR:
					extra = Localize.Instance.GetText("HelpBear");
					break;
				case GamePieces.ID.ITEM_NINJA:
					extra = Localize.Instance.GetText("HelpNinja");
					break;
				case GamePieces.ID.ITEM_ROBINBEAR:
					extra = Localize.Instance.GetText("HelpRobin");
					break;
				case GamePieces.ID.ITEM_MOUNTAIN:
					extra = Localize.Instance.GetText("HelpMountain");
					break;
				case GamePieces.ID.ITEM_BOMB:
					// The bomb hint depends on what the pointer is over: nothing, a bear, or
					// another piece, whose name is filled into the text.
					if(GameGrid.Instance.MouseOverPiece.IsEmpty)
					{
						extra = Localize.Instance.GetText("HelpBombNothing");
					}
					else if(GameGrid.Instance.MouseOverPiece.IsBear)
					{
						extra = Localize.Instance.FormatText("HelpBombBear", GameState.Instance.ResolveItemName(GameGrid.Instance.MouseOverPiece.Piece));
					}
					else
					{
						extra = Localize.Instance.FormatText("HelpBombNormal", GameState.Instance.ResolveItemName(GameGrid.Instance.MouseOverPiece.Piece));
					}
					break;
				case GamePieces.ID.ITEM_STASH:
					// The stash hint names the next item, and also names the stored item when
					// storage is occupied.
					if(GameGrid.Instance.Storage == null)
						extra = Localize.Instance.FormatText("HelpStashPlace", GameState.Instance.ResolveItemName(GameGrid.Instance.NextItem.Piece));
					else
						extra = Localize.Instance.FormatText("HelpStashReplace", GameState.Instance.ResolveItemName(GameGrid.Instance.NextItem.Piece), GameState.Instance.ResolveItemName(GameGrid.Instance.Storage.Piece));
					break;
				case GamePieces.ID.ITEM_TREASURE:
					extra = Localize.Instance.GetText("HelpTreasure");
					break;
				case GamePieces.ID.ITEM_LARGETREASURE:
					extra = Localize.Instance.GetText("HelpLargeTreasure");
					break;
				case GamePieces.ID.ITEM_TRIPLECASTLE:
					extra = Localize.Instance.GetText("HelpTripleCastle");
					break;
				}
				
				pos.y += textYOffset;
				objects[k] = Instantiate(text, pos, Quaternion.identity);
				WrapText wrapContol = objects[k].GetComponent<WrapText>();
				k++;
				// In landscape the text is narrowed to width 2.55 and anchored at the top; in
				// portrait the prefab's settings are kept.
				if(GameState.IsLandscape)
				{
					wrapContol.width = 2.55f;
					wrapContol.verticalJustification = WrapText.VerticalJustification.Top;
				}
				wrapContol.text = extra;
			}
		}

		// Each created object's local scale is multiplied component by component by this object's
		// local scale.
		for(int i=0; i<k; i++)
		{
			Vector3 scale = objects[i].transform.localScale;
			scale.Scale(transform.localScale);
			objects[i].transform.localScale = scale;
		}
	}
};
