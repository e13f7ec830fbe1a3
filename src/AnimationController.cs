/*
 * Hands out animation contexts per ID, each holding a cloned material plus textures and frame
 * rectangles shared with other contexts of that ID. The inspector-filled resources array is
 * indexed by ID, and a Resource with a parent takes its material name and frame size from the root
 * of its parent chain. Awake creates a heap for every ID except None, and assets load only when
 * the first context is created. UnloadResources clears the heaps and drops the cached assets, and
 * ReleaseAnimation hands a context back to its heap and nulls the caller's reference.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

// Contains information about an 'atlased' animation
// Atlased means that all the colours are held inside one texture
public class AnimationController : MonoBehaviour {
	/// <summary>
	/// Each value's integer indexes both resources and heaps, so inserting or reordering values
	/// shifts which serialized resource belongs to which ID.
	/// </summary>
	public enum ID
	{
		None, // this is effectively unused

		Bear,
		Ninja,
		Man,
		Woman,
		MansionMan,
		MansionWoman,
		Priest,
		King,
		Queen,
		Cat,
		Dog,
		Horse,
		HorseArmour,
		Pig,
		RobinBear
	}

	class AnimationHeap : HeapManager
	{
		Material material;
		Texture2D[] textureList;
		Rect[] frameList;
		int framesPerTexture;
		
		ID contextID;

		public AnimationHeap(ID id)
		{
			contextID = id;
		}

		public void UnloadResources ()
		{
			Clear();
			material = null;
			textureList = null;
			frameList = null;
		}

		bool IsLoaded
		{
			// Loaded state depends only on the material. A failed load leaves it null, so every
			// CreateObject call tries to load again.
			get { return (material != null); }
		}

		void EnsureLoaded()
		{
			if(!IsLoaded)
			{					
				LoadResource ();
			}
		}

		void LoadResource()
		{
			string resourcePath = "Animations/";
						
			// Textures are named after this ID, while the material name and frame size can come
			// from the parent chain.
			var res = AnimationController.Instance.resources[(int)contextID]; 
			var materialName = res.CalculateMaterialName(contextID);
			
			var material = Resources.Load(resourcePath + materialName);

			Texture2D[] texs = new Texture2D[res.textureCount];
			int index = 0;
			foreach (var name in res.CalculateTextureNames(contextID))
			{
				texs[index] = Resources.Load(resourcePath + name) as Texture2D;
				++index;
			}
			// use base resource's frame width
			var frameWidth = res.FinalFrameWidth;
			var frameHeight = res.FinalFrameHeight;

			LoadResource(texs, material as Material, frameWidth, frameHeight);
		}

		void LoadResource(Texture2D[] textures, Material m, int frameWidth, int frameHeight)
		{
			// A non-positive frame size assigns nothing, so the heap stays unloaded.
			if(frameWidth <= 0 || frameHeight <= 0)
			{
				return;
			}

			textureList = textures;
			material = m;
			
			// frameWidth and frameHeight are both between 0-1
			float tmpFrameWidth = (float)frameWidth / (float)textureList[0].width;
			float tmpFrameHeight = (float)frameHeight / (float)textureList[0].height;
			int frameCount = 0;
			// just count the frames first
			float tmpStartWidth = 0;
			float tmpStartHeight = 1;
			// Frames are counted left to right in rows from the top, v = 1 downward, and a row
			// wraps when the next frame would pass 1. For a 512×512 texture with 128×128 frames,
			// steps of 0.25 give 4 rows of 4, so 16 frames.
			for(int i = 0; i < textures.Length; ++i)
			{
				tmpStartWidth = 0;
				tmpStartHeight = 1;
				do
				{
					frameCount ++;
					tmpStartWidth += tmpFrameWidth;
					if(tmpStartWidth + tmpFrameWidth > 1)
					{
						tmpStartWidth = 0;
						tmpStartHeight -= tmpFrameHeight;		
					}
				}while(tmpStartHeight - tmpFrameHeight >= 0);

				// frameCount keeps adding across textures, so framesPerTexture is taken from the
				// first texture's count only.
				if(framesPerTexture == 0)
				{
					framesPerTexture = frameCount;
				}
			}
			
			// The second pass repeats the same walk, storing one rectangle per frame across all
			// textures in order.
			frameList = new Rect[frameCount];
			tmpStartWidth = 0;
			tmpStartHeight = 1;			
			int frameListIndex = 0;
			// OK, now fill up the array properly
			for(int texIndex = 0; texIndex < textures.Length; ++texIndex)
			{
				tmpStartWidth = 0;
				tmpStartHeight = 1;
				do
				{
					frameList[frameListIndex] = new Rect(tmpStartWidth, tmpStartHeight - tmpFrameHeight, tmpStartWidth + tmpFrameWidth, tmpStartHeight);
					++frameListIndex;

					tmpStartWidth += tmpFrameWidth;
					if(tmpStartWidth + tmpFrameWidth > 1)
					{
						tmpStartWidth = 0;
						tmpStartHeight -= tmpFrameHeight;		
					}
				}while(tmpStartHeight - tmpFrameHeight >= 0);
			}
		}

		// override
		public override HeapManager.HeapObject CreateObject()
		{
			EnsureLoaded();
			if(!IsLoaded)
			{
				return null;
			}

			AnimationContext result = new AnimationContext();
			// Each context gets its own material copy, so changing its mainTexture does not affect
			// other contexts.
			result.mat = new Material(material);
			result.mat.name = "Cloned " + material.name;
			result.textures = textureList;
			result.framesPerTexture = framesPerTexture;
			result.frameList = frameList;
			result.id = contextID;
			result.DecodeFrame(0); // set up the base texture

			return result;
		}

		public AnimationContext AllocContext()
		{
			return AllocObject() as AnimationContext;
		}
	}

	[Serializable]
	public class Resource {
		public ID parentID;
		public int frameWidth;
		public int frameHeight;

		/// <summary>
		/// Above 1, texture names gain an index suffix, e.g. Bear with 2 gives "Bear_0" and
		/// "Bear_1". With 1 it is just "Bear".
		/// </summary>
		public int textureCount = 1;

		public bool HasParent
		{
			get { return parentID != ID.None; }
		}

		public Resource Parent
		{
			get { return HasParent ? AnimationController.Instance.resources[(int)parentID] : null; }
		}

		public string CalculateMaterialName( ID myID )
		{
			// Follows the parents up to a resource without one: if X's parent is Y with no parent,
			// the name is "Ymaterial".
			return HasParent ? Parent.CalculateMaterialName(parentID) : (myID.ToString() + "material");
		}

		public IEnumerable<string> CalculateTextureNames( ID myID )
		{
			var resourceName = myID.ToString();
			for(int textureIndex = 0; textureIndex < textureCount; ++textureIndex )
			{
				var textureSuffix = textureCount > 1 ? "_" + textureIndex : string.Empty;
				yield return resourceName + textureSuffix;
			}
		}			


		public int FinalFrameWidth
		{
			get { return HasParent ? AnimationController.Instance.resources[(int)parentID].FinalFrameWidth : frameWidth; }
		}

		public int FinalFrameHeight
		{
			get { return HasParent ? AnimationController.Instance.resources[(int)parentID].FinalFrameHeight : frameHeight; }
		}
	}


	[SerializeField]
	public Resource[] resources = new Resource[System.Enum.GetValues(typeof(ID)).Length];
	AnimationHeap[] heaps = new AnimationHeap[System.Enum.GetValues(typeof(ID)).Length];

	public class AnimationContext : HeapManager.HeapObject
	{
		public Texture2D[] textures;
		public Material mat;
		public Rect[] frameList;
		public int framesPerTexture;
		public ID id;

		public void DecodeFrame (int num)
		{
			// With 16 frames per texture, frame 20 selects texture 1. Only the texture changes
			// here; the errors are logged but execution carries on.
			int texIndex = num / framesPerTexture;
			if(mat == null)
			{
				Debug.LogError("Material not set");
			}
			if(texIndex >= textures.Length)
			{
				Debug.LogError("Accessing past the end of the texture list: " + texIndex +" was index. Length is: " + textures.Length + " and frames per texture is: " + framesPerTexture);
			}
			mat.mainTexture = textures[texIndex];
		}
	}

	static AnimationController s_AnimationController;

	// Use this for initialization
	void Awake () {
		// Set before the heaps load anything, because AnimationHeap reads Instance.resources.
		s_AnimationController = this;
		foreach(ID contextID in System.Enum.GetValues(typeof(ID)))
		{
			// None gets no heap, so ID.None must not be passed to CreateAnimation.
			if(contextID == ID.None) { continue; }
			heaps[(int)contextID] = CreateHeapFromResource(contextID);

		}
	}

	AnimationHeap CreateHeapFromResource(ID id)
	{
		return new AnimationHeap(id);
	}

	public static AnimationController Instance
	{
		get { return s_AnimationController; }
	}
	
	// Allocate a new animation context
	public AnimationContext CreateAnimation(ID id)
	{
		// this will automatically handle lazy instantiation
		return heaps[(int)id].AllocContext();
	}

	// Release an animation
	public void ReleaseAnimation(ref AnimationContext context)
	{
		if(context == null)
			return;

		// The context goes back to the heap of its own id, and the caller's reference is then
		// cleared.
		heaps[(int)context.id].FreeObject(context);
		context = null;
	}

	public void UnloadResources()
	{
		foreach(var resHeap in heaps)
		{
			if(resHeap == null)	{ continue; }
			resHeap.UnloadResources();
		}

		// Collecting first drops the released references before Unity looks for unused assets to
		// unload.
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}
}
