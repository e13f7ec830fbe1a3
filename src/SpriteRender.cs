/*
 * Batches many quads into one fixed-size mesh on this object. Setup sizes the vertex, UV and index
 * arrays for a sprite cap, ClearSprites rewinds the write cursors, and AddSprite, AddSpriteAtDepth
 * or AddSpriteRotated each append four vertices and six indices. Appends only edit the arrays and
 * set a dirty flag; LateUpdate pushes them to the mesh at most once per frame. Until Setup runs
 * the cap is zero, so every add returns false, and ClearSprites calls the overridable
 * SetupOnFirstUse hook.
 */
using UnityEngine;

public class SpriteRender : MonoBehaviour {
	
	Mesh mesh;
	public Vector3[] vertices;
	public Vector2[] uv;
	public int[] triangles;
	
	int maximumSprites;
	protected int activeSprites;
	
	/// <summary>
	/// Write cursors: nextVertex stays at 4 × activeSprites and nextIndex at 6 × activeSprites,
	/// since both are reset and advanced together.
	/// </summary>
	int nextVertex;
	int nextIndex;
	bool dirty;
	
	/// <summary>
	/// Angles in radians used to place the corners in AddSpriteRotated.
	/// </summary>
	float halfPI = Mathf.PI * 0.5f;
	float oneAndHalfPI = Mathf.PI * 1.5f;
	float oneQuarterPI = Mathf.PI * 0.25f;
	
	public SpriteRender ()
	{
	}
	
	/// <summary>
	/// Each sprite takes four vertices, four UVs and six indices; for example, 100 sprites gives
	/// 400 vertices and 600 indices. An existing MeshFilter is reused or one is added, and it gets
	/// a new mesh that stays empty until a later dirty LateUpdate.
	/// </summary>
	public void Setup (int maxSprites)
	{
		mesh = new Mesh();
		MeshFilter mf = GetComponent(typeof(MeshFilter)) as MeshFilter;
		if(!mf)	mf = gameObject.AddComponent<MeshFilter>();
		mf.mesh = mesh;
		
		maximumSprites = maxSprites;
		vertices = new Vector3[maxSprites * 4];
		
		uv = new Vector2[maxSprites * 4];
		triangles = new int[maxSprites * 6];
	}
	
	public bool IsSetup
	{
		get
		{
			return false;
		}
	}
	
	public virtual void SetupOnFirstUse ()
	{
	}
	
	public void ClearSprites ()
	{
		if (0 == maximumSprites)
		{
			SetupOnFirstUse();
		}
		activeSprites = 0;
		nextIndex = 0;
		nextVertex = 0;
		dirty = true;
	}
	
	/// <summary>
	/// The image's rect supplies the corner coordinates and its uvs the texturing. The renderer
	/// holds one shared material, so the last sprite added sets it for the whole batch.
	/// </summary>
	public bool AddSpriteAtDepth (Sprite s, float z)
	{
		GetComponent<Renderer>().sharedMaterial = s.Material;
		Rect rct = s.Image.uvs;
		return(AddSprite(s.Image.rect.xMin, s.Image.rect.yMin, s.Image.rect.xMax, s.Image.rect.yMax, z, ref rct));
	}
	
	public bool AddSprite (float x1, float y1, float x2, float y2, float z, ref Rect uv)
	{
		// At the cap nothing is written and the caller gets false.
		if (activeSprites >= maximumSprites)
		{
			return(false);
		}
		
		// Corners: 0 = (x1,y1), 1 = (x2,y1), 2 = (x1,y2), 3 = (x2,y2).
		vertices[nextVertex].x = x1;
		vertices[nextVertex].y = y1;
		vertices[nextVertex].z = z;
		vertices[nextVertex + 1].x = x2;
		vertices[nextVertex + 1].y = y1;
		vertices[nextVertex + 1].z = z;
		
		vertices[nextVertex + 2].x = x1;
		vertices[nextVertex + 2].y = y2;
		vertices[nextVertex + 2].z = z;
		vertices[nextVertex + 3].x = x2;
		vertices[nextVertex + 3].y = y2;
		vertices[nextVertex + 3].z = z;
		
		// The uv rect's width and height are read as the right and top coordinates, the same way
		// Sprite.CalculateCorrectedUVs reads them.
		this.uv[nextVertex].x = uv.xMin;
		this.uv[nextVertex].y = uv.yMin;
		this.uv[nextVertex + 1].x = uv.width;
		this.uv[nextVertex + 1].y = uv.yMin;
		this.uv[nextVertex + 2].x = uv.xMin;
		this.uv[nextVertex + 2].y = uv.height;
		this.uv[nextVertex + 3].x = uv.width;
		this.uv[nextVertex + 3].y = uv.height;
		
		// Triangles (0,2,1) and (1,2,3) run clockwise when x1 < x2 and y1 < y2, which Unity treats
		// as front-facing.
		triangles[nextIndex] = nextVertex;
		triangles[nextIndex + 1] = nextVertex + 2;
		triangles[nextIndex + 2] = nextVertex + 1;
		triangles[nextIndex + 3] = nextVertex + 1;
		triangles[nextIndex + 4] = nextVertex + 2;
		triangles[nextIndex + 5] = nextVertex + 3;
		
		nextVertex += 4;
		nextIndex += 6;
		++activeSprites;
		dirty = true;
		return(true);
	}
	
	/// <summary>
	/// The four corners sit on a circle of the given radius around (x, y), so radius is the
	/// half-diagonal and each side is radius × √2.
	/// </summary>
	public bool AddSpriteRotated (float x, float y, float z, float radius, float rotation, ref Rect uv)
	{
		if (activeSprites >= maximumSprites)
		{
			return(false);
		}
		
		// Adding 1.25π puts corner 0 at 225°, bottom-left, when rotation is 0. For example, centre
		// (0,0) with radius √2 gives corners (-1,-1), (1,-1), (1,1), (-1,1), turning
		// counter-clockwise.
		rotation += oneAndHalfPI - oneQuarterPI;

		vertices[nextVertex].x = x + radius * Mathf.Cos(rotation);
		vertices[nextVertex].y = y + radius * Mathf.Sin(rotation);
		vertices[nextVertex].z = z;
		vertices[nextVertex+1].x = x + radius * Mathf.Cos(rotation + halfPI);
		vertices[nextVertex+1].y = y + radius * Mathf.Sin(rotation + halfPI);
		vertices[nextVertex+1].z = z;
		
		vertices[nextVertex + 2].x = x + radius * Mathf.Cos(rotation + Mathf.PI);
		vertices[nextVertex + 2].y = y + radius * Mathf.Sin(rotation + Mathf.PI);
		vertices[nextVertex + 2].z = z;
		vertices[nextVertex + 3].x = x + radius * Mathf.Cos(rotation + oneAndHalfPI);
		vertices[nextVertex + 3].y = y + radius * Mathf.Sin(rotation + oneAndHalfPI);
		vertices[nextVertex + 3].z = z;
		
		// Here corner 2 (top-right) gets the min UV corner and corner 0 (bottom-left) the max, so
		// the image shows turned half a turn compared with AddSprite's layout.
		this.uv[nextVertex + 2].x = uv.xMin;
		this.uv[nextVertex + 2].y = uv.yMin;
		this.uv[nextVertex + 3].x = uv.width;
		this.uv[nextVertex + 3].y = uv.yMin;
		this.uv[nextVertex + 1].x = uv.xMin;
		this.uv[nextVertex + 1].y = uv.height;
		this.uv[nextVertex].x = uv.width;
		this.uv[nextVertex].y = uv.height;
		
		// Triangles (0,2,1) and (0,3,2) split the quad along the 0–2 diagonal.
		triangles[nextIndex] = nextVertex;
		triangles[nextIndex + 1] = nextVertex + 2;
		triangles[nextIndex + 2] = nextVertex + 1;
		triangles[nextIndex + 3] = nextVertex;
		triangles[nextIndex + 4] = nextVertex + 3;
		triangles[nextIndex + 5] = nextVertex + 2;
		
		nextVertex += 4;
		nextIndex += 6;
		++activeSprites;
		dirty = true;
		return(true);
	}
	
	protected void LateUpdate ()
	{
		if (dirty)
		{
			// Unused index slots all point at the first unused vertex, which is then zeroed.
			// Leftover triangles collapse to a point and draw nothing, so the mesh can keep a
			// fixed size.
			// Local cursors, so sprites added on a later frame still go after the active ones.
			int ix = maximumSprites * 6;
			int i = nextIndex;
			while (i < ix)
				triangles[i++] = nextVertex;
			ix = maximumSprites * 4;
			i = nextVertex;
			while (i < ix)
				vertices[i++] = Vector3.zero;
			
			// Vertices are assigned before triangles so the indices are checked against the full
			// vertex array. Bounds are then recalculated so culling matches the new positions.
			mesh.vertices = vertices;
			mesh.triangles = triangles;
			mesh.uv = uv;
			mesh.RecalculateBounds();
			dirty = false;
		}
	}
}
