/*
 * Describes named regions of a texture atlas and how to show them. SpriteSheet holds a material
 * and an array of SpriteSheetImage entries. GetSprite looks one up by name and wraps it with the
 * material in a Sprite value, or returns InvalidSprite when no name matches. A Sprite can then
 * write its UVs and material onto a single-quad renderer and scale it to the image's aspect ratio,
 * or be passed to SpriteRender.AddSpriteAtDepth.
 */
using UnityEngine;
using System;

public struct Sprite
{
	public SpriteSheetImage Image;
	public Material Material;
	public SpriteSheet Parent;
	
	/// <summary>
	/// Returned for a failed lookup. Check IsValid first, since the other members read Image.
	/// </summary>
	public static readonly Sprite InvalidSprite = new Sprite()
	{
		Image = null
	};

	public bool IsValid
	{
		get
		{
			return( Image != null );
		}
	}
	
	/// <summary>
	/// Builds a min/max rect from uvs, treating its width and height fields as the right and top
	/// coordinates.
	/// </summary>
	public Rect CalculateCorrectedUVs ()
	{
		Rect r = Image.uvs;
		return Rect.MinMaxRect(r.xMin, r.yMin, r.width, r.height);
	}
	
	public float CalculateHeightAtWidth (float width)
	{
		return width * (Image.rect.height / Image.rect.width);
	}
	
	public float CalculateWidthAtHeight (float height)
	{
		return height * (Image.rect.width / Image.rect.height);
	}
	
	/// <summary>
	/// Fits whichever side is longer: a 200×100 image with originalWidth 2 gets scale (2, 1, 0).
	/// Square images are sized by height.
	/// </summary>
	public void ShowOnAtSize (Renderer renderer, float originalWidth, float originalHeight)
	{
		if (Image.rect.width > Image.rect.height)
			ShowOnAtWidth(renderer, originalWidth);
		else
			ShowOnAtHeight(renderer, originalHeight);
	}
	
	public void ShowOnAtMaxSize (Renderer renderer, float maxSize)
	{
		ShowOnAtSize(renderer, maxSize, maxSize);
	}
	
	public void ShowOnAtHeight (Renderer renderer, float originalHeight)
	{
		ShowOn(renderer);
		renderer.transform.localScale = new Vector3(
			CalculateWidthAtHeight(originalHeight), 
			originalHeight,
			0.0f);
	}

	public void ShowOnAtWidth (Renderer renderer, float originalWidth)
	{
		ShowOn(renderer);
		renderer.transform.localScale = new Vector3(
			originalWidth,
			CalculateHeightAtWidth(originalWidth), 
			0.0f);
	}
	
	/// <summary>
	/// Overwrites the first four UVs of the renderer's mesh, so that mesh needs at least four
	/// vertices. In texture space the order is top-left, top-right, bottom-left, bottom-right.
	/// Reading MeshFilter.mesh gives this renderer its own mesh instance.
	/// </summary>
	public void ShowOn (Renderer renderer)
	{
		renderer.sharedMaterial = Material;
		Rect uv = Image.uvs;
		MeshFilter mf = renderer.GetComponent<MeshFilter>();
		Mesh ms = mf.mesh;
		Vector2[] uvs = ms.uv;
		int i = 0;
		uvs[i].x = uv.xMin;
		uvs[i++].y = uv.height;
		uvs[i].x = uv.width;
		uvs[i++].y = uv.height;
		uvs[i].x = uv.xMin;
		uvs[i++].y = uv.yMin;
		uvs[i].x = uv.width;
		uvs[i++].y = uv.yMin;
		ms.uv = uvs;
	}
}

[Serializable] // This must be serializable so that they show up in the editor.
public class SpriteSheetImage
{
	public string name;
	public Rect rect;
	public Rect uvs;
}

public class SpriteSheet : MonoBehaviour
{
	// At a minimum these should both not be null
	public Material material;
	public SpriteSheetImage[] spriteImages;
	
	/// <summary>
	/// Linear scan: the first entry with a matching name wins, and null means none matched.
	/// </summary>
	public SpriteSheetImage GetSpriteImage(string name)
	{
		foreach ( SpriteSheetImage image in spriteImages )
		{
			if ( image.name == name )
				return image;
		}
		return null;
	}
	
	public Sprite GetSprite (string name)
	{
		SpriteSheetImage image = GetSpriteImage(name);
		if ( image == null )
			return Sprite.InvalidSprite;
		return new Sprite()
		{
			Image = image,
			Material = material,
			Parent = this
		};
	}
}
