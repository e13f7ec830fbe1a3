using UnityEngine;

/// <summary>
/// A bear's life on the board, as the bear animation layers draw it: the step it last took plays
/// as a short walk.
/// </summary>
public class Bear
{
	const float StepTime = 0.5f;

	float stepEnd;
	public float width = 1f, height = 1f;

	public void Stepped()
	{
		stepEnd = Time.time + StepTime;
	}

	/// <summary>True while the walk of the last step still plays.</summary>
	public bool AnimateBear()
	{
		return Time.time < stepEnd;
	}

	public bool IsVideoPlaying {
		get { return false; }
	}

	public void AdjustAnimationWidthHeight(float width, float height)
	{
		this.width = width;
		this.height = height;
	}
}
