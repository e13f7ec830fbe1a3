using UnityEngine;
using VeldeNia;
using VeldeNia.Tiles;
using Point = VeldeNia.Tiles.Point;
using LitJson;

/// <summary>
/// Moves the object between start and end in local space, easing back and forth forever; when
/// orientationSpecific is set it is pushed far off screen in the other orientation.
/// </summary>
public class PulsePosition : MonoBehaviour {
    public Vector3 start, end;
	private Timers.LerpVector pos; //! Position lerper
	public float pulseRate = 1;
	public bool orientationSpecific = true;
	public bool landscape = true;
	
	void Start()
	{
		pos = new Timers.LerpVector(start, end, pulseRate);
		pos.SetTimerDirection(Timers.TimeDirection.LoopPingPong);
		pos.SetInterpolationStyle(Timers.InterpolationStyle.SmoothWaveNormalized);
		transform.localPosition = start;
		pos.StartTimer();
	}

	void Update()
	{
		// Scaling by 1000 throws the item off screen without stopping the lerp, so it resumes in
		// phase when the orientation flips back.
		Vector3 curPosition = pos.Position;
		
		// Position us off screen if we're in an wrong orientation
		if(orientationSpecific)
		{
			if(landscape)
			{
				if(!GameState.IsLandscape)
					curPosition *= 1000;
			}
			else
			{
				if(GameState.IsLandscape)
					curPosition *= 1000;
			}		
		}
		
		transform.localPosition = curPosition;
	}
}

[AddComponentMenu("User Interfaces/Rate TT")]
public class RateTT : PushButton
{
	public GameObject dlg;	//! dialog
	public bool doRateTT;
	
	/// <summary>
	/// The flag is set even when doRateTT is false, so declining also stops the prompt counting as
	/// unrated.
	/// </summary>
	public override void DoButtonAction() {
		SlideDialog dialog = dlg.GetComponent(typeof(SlideDialog)) as SlideDialog;
		GameAudio.PlaySoundFX(AudioMgr.ID.TT_UI_BASIC_CLICK_01);

		if(doRateTT)
			Application.OpenURL("market://details?id=com.veldenia.tripletown");
	
		GameState.Instance.HasRatedGame = true;
		
		if(dialog != null)
			dialog.CloseDialog();
		else DestroyObject(dlg);

		// do the base screen action after starting everything else because we're going to have our window removed
		base.DoButtonAction();
	}
}
