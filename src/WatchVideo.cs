/*
 * A button that offers a rewarded video. On setup it checks both providers and removes itself when
 * neither has one; on press it plays from the provider it found, preferring BrandBoost, and then
 * closes its dialog.
 */
using UnityEngine;

public class WatchVideo : PushButton
{
	public GameObject waitButton;
	public SlideDialog closeDialog;
	public GameObject openDialog;

	private bool hasBrandBoost;
	private bool hasVungle;
	
	public override void DoButtonAction()
	{
		// Uses the availability read in InitializeButtonState and calls the backends directly, so
		// no ShowAd handlers are queued and BrandBoost's state does not change.
		if (hasBrandBoost) {

			KontagentApi.Instance.TrackCustomEvent("video_brandboost_view", new KontagentApi.CustomEventParams {
				subtype1 = "video",
				subtype2 = "brandboost"
			});
			
			if (PhantasmBinding.IsAvailable) {
				PhantasmBinding.TrackVideoStart("brandboost", null);
			}
			
			BrandBoost.instance.api.Launch();
		}
		else if (hasVungle) {
			
			KontagentApi.Instance.TrackCustomEvent("video_vungle_view", new KontagentApi.CustomEventParams {
				subtype1 = "video",
				subtype2 = "vungle"
			});
			
			if (PhantasmBinding.IsAvailable) {
				PhantasmBinding.TrackVideoStart("vungle", null);
			}
			
			Vungle.instance.api.DisplayIncentivizedAdvert (KontagentApi.Instance.UserId, true);
		}

		if (closeDialog) {
			closeDialog.CloseDialog (openDialog);
		}
		
		base.DoButtonAction();
	}

	public override void InitializeButtonState()
	{
		hasBrandBoost = BrandBoost.instance.IsAvailable();
		hasVungle = Vungle.instance.api.IsVideoAvailable();
		
		if (hasBrandBoost == false && hasVungle == false)
		{
			if (waitButton) {
				// The wait button takes this button's place before it is destroyed.
				waitButton.transform.position = transform.position;
			}

			DestroyObject (gameObject);
		}
	}
}
