//----------------------------------------------
// Lightweight tween framework
//
// This framework was inspired by Holoville's Hotween, but this one is fully Unity iPhone-safe,
// which means no anonymous templates, no dictionaries -- everything is hard-typed.
//
// Supported interpolation types:
// Linear
// EaseInQuadratic
// EaseOutQuadratic
// EaseInCubic
// EaseOutCubic
// EaseInExponential
// EaseOutExponential
// SmoothStep
//----------------------------------------------

using UnityEngine;
using System;

/// <summary>
/// Class to serve as generic interface for all of the tweening
/// </summary>

public class Tween {
	//-------------------------------------------
	// Core tweening functions
	//-------------------------------------------

	public enum Interpolation { Linear, SmoothStep, EaseInQuadratic, EaseOutQuadratic, EaseInCubic, EaseOutCubic, EaseInExponential, EaseOutExponential };

	/// <summary>
	/// Interpolated f
	/// </summary>

	public static float Interpolate (Interpolation interpolation, float f) {
		switch (interpolation) {
		case Interpolation.Linear:
			return f;
		case Interpolation.SmoothStep:
			// Example: f 0.5 gives 0.5, and f 0.25 gives 0.15625.
			return 3f * f * f - 2f * f * f * f;
		case Interpolation.EaseInQuadratic:
			return f * f;
		case Interpolation.EaseOutQuadratic:
			// Example: f 0.5 gives 0.75.
			return -f * (f - 2);
		case Interpolation.EaseInCubic:
			return f * f * f;
		case Interpolation.EaseOutCubic:
			return (f - 1) * (f - 1) * (f - 1) + 1;
		case Interpolation.EaseInExponential:
			// Starts at 2^-10, about 0.001, not exactly 0, and reaches 1 at f 1.
			return Mathf.Pow(2, 10 * (f / 1 - 1));
		case Interpolation.EaseOutExponential:
			// Ends at 1 - 2^-10, about 0.999, not exactly 1.
			return -Mathf.Pow(2, -10 * f / 1) + 1;
		default:
				Debug.LogError("Unsupported interpolation: " + interpolation);
			return f;
		}
	}

	//-------------------------------------------
	// Create/destroy objects associated with tweening
	//-------------------------------------------
	
	static Item head = null;

	/// <summary>
	/// All tween items derive from Tween.Item
	/// </summary>
	
	public abstract class Item {
		
		/// <summary>
		/// Linked list pointer
		/// </summary>
		
		public Item next;
		
		/// <summary>
		/// Tween cancelled flag
		/// </summary>

		public bool cancelled = false;

		/// <summary>
		/// animation flag, set to false on completion
		/// </summary>
		
		public bool animating = false;

		/// <summary>
		/// back pointer to the game object we belong to
		/// </summary>
		
		public GameObject gameObject;
		
		/// <summary>
		/// duration of the tween
		/// </summary>
		
		public float duration;
		
		/// <summary>
		/// type of interpolation
		/// </summary>
		
		public Tween.Interpolation interpolation;
		
		/// <summary>
		/// start time of the tween
		/// </summary>
		
		public float startTime;
		
		/// <summary>
		/// Action to call after the tween occures, similar to animation cue ends
		/// </summary>

		public Action onComplete = null;

		/// <summary>
		/// A tween has to implement this to convert from interpolated "f" to the value it represents
		/// </summary>
		
		protected abstract void SetF(float f);
		
		/// <summary>
		/// Applies the interpolated value for the current time.
		/// Returns true if it's still tweening.
		/// </summary>

		public bool Update () {
			// A destroyed GameObject tests false, so its tweens stop and are unlinked without
			// touching the object.
			if (!gameObject || cancelled) return false;

			// Fraction of duration elapsed, clamped so the final call applies the exact end value.
			float pct = Mathf.Clamp01((Time.time - startTime) / duration);
			SetF(Interpolate(pct));
			return pct < 1f;
		}

		/// <summary>
		/// Immediately finish the operation. No callback will arrive, so make sure to check for that.
		/// </summary>

		public void FinishWithoutCallback () {
			// Setting cancelled makes Tween.Update unlink the item without calling onComplete.
			if (gameObject && !cancelled) {
				SetF(Interpolate(1));
				cancelled = true;
			}
		}

		/// <summary>
		/// Interpolation can be overridden to do specialized stuff
		/// </summary>
		
		protected virtual float Interpolate(float f) {
			return Tween.Interpolate(interpolation, f);
		}
	}
	
	/// <summary>
	/// Add an existing Item to the list of tweens
	/// </summary>

	static void AddItem (Item item) {
		// New items go at the head. The immediate Update applies the start value, so no frame
		// shows the old value.
		item.next = head;
		item.animating = true;
		item.Update();
		head = item;
	}

	/// <summary>
	/// Update the tweens. Execution order should be high enough to ensure that the tweens are updated before
	/// any widget tries to reposition itself based on what the tween has done.
	/// </summary>

	public static void Update () {
		Item prev = null;
		Item ptr = head;

		while (ptr != null) {
			// Read before the removal below rewrites the links.
			Item next = ptr.next;

			if (!ptr.Update()) {
				ptr.animating = false;

				if (prev == null) head = next;
				else prev.next = next;

				// Call the completion notification in case it's needed	
				if (!ptr.cancelled && ptr.onComplete != null && ptr.gameObject) {
					ptr.onComplete();
					ptr.onComplete = null;
				}
			}
			else prev = ptr;
			ptr = next;
		}
	}

	/// <summary>
	/// Cancel any tweens associated with the gameObject provided.
	/// </summary>

	public static void CancelAll (GameObject g) {
		Item ptr = head;
		while (ptr != null) {
			// Only flags the items. They are unlinked on the next Tween.Update and never call
			// onComplete.
			if (ptr.gameObject == g) ptr.cancelled = true;
			ptr = ptr.next;
		}
	}
	
	//-------------------------------------------
	// Tween Color
	//-------------------------------------------
	
	public class TweenColor : Item {
		public Color startColor;
		public Color endColor;
		
		protected override void SetF(float f) {
			// Renderer.material gives the object its own material copy, so other objects sharing
			// the material are unaffected.
			gameObject.GetComponent<Renderer>().material.color = UnityEngine.Color.Lerp(startColor, endColor, f);
		}
	}

	/// <summary>
	/// Start tweening the object's material color from the start color to the end color.
	/// </summary>
	
	public static TweenColor Color (GameObject g, Color startColor, Color endColor,
		float duration, Interpolation interpolation) {
		TweenColor item		= new TweenColor();
		item.gameObject		= g;
		item.duration		= duration;
		item.startTime		= Time.time;
		item.startColor		= startColor;
		item.endColor		= endColor;
		item.interpolation	= interpolation;
		AddItem(item);
		return item;
	}

	/// <summary>
	/// Start tweening the object's alpha value, keeping its current color.
	/// </summary>
	
	public static TweenColor Alpha (GameObject g, float startAlpha, float endAlpha, float duration, Interpolation interpolation) {
		// Keeps the material's current RGB and replaces only alpha at both ends.
		Color startColor	= g.GetComponent<Renderer>().material.color;
		startColor.a	= startAlpha;
		Color endColor		= startColor;
		endColor.a     		= endAlpha;
		return Color(g, startColor, endColor, duration, interpolation);
	}
	
	//-------------------------------------------
	// Tween Position
	//-------------------------------------------
	
	public class TweenPosition : Item {
		public Vector3 startPosition;
		public Vector3 endPosition;
		
		protected override void SetF(float f) {
			// Sets the world position, not the local position.
			gameObject.transform.position = Vector3.Lerp(startPosition, endPosition, f);
		}
	}

	/// <summary>
	/// Start tweening the object's position from the start position to the end position.
	/// </summary>
	
	public static TweenPosition Position (GameObject g, Vector3 startPosition, Vector3 endPosition,
		float duration, Interpolation interpolation) {
		TweenPosition item	= new TweenPosition();
		item.gameObject		= g;
		item.duration		= duration;
		item.startTime		= Time.time;
		item.startPosition		= startPosition;
		item.endPosition		= endPosition;
		item.interpolation	= interpolation;
		AddItem(item);
		return item;
	}

	//-------------------------------------------
	// Tween Size
	//-------------------------------------------
	
	public class TweenScale : Item {
		public Vector3 startScale;
		public Vector3 endScale;
		
		protected override void SetF(float f) {
			gameObject.transform.localScale = Vector3.Lerp(startScale, endScale, f);
		}
	}

	/// <summary>
	/// Start tweening the object's local scale from the start scale to the end scale.
	/// </summary>
	
	public static TweenScale Scale (GameObject g, Vector3 startScale, Vector3 endScale,
		float duration, Interpolation interpolation) {
		TweenScale item		= new TweenScale();
		item.gameObject		= g;
		item.duration		= duration;
		item.startTime		= Time.time;
		item.startScale		= startScale;
		item.endScale		= endScale;
		item.interpolation	= interpolation;
		AddItem(item);
		return item;
	}
}
