/*
 * Picks a Vungle backend for the platform in Start, answers availability checks, and shows
 * incentivized ads for IVideoAdProvider callers. ShowAd queues a reward handler and an exit
 * handler. The on* callbacks then report start, end and view, firing the exit handlers on end and
 * the reward only for a completed view.
 */
using UnityEngine;
using System.Collections;

public class Vungle : MonoBehaviour, IVideoAdProvider {

	public static Vungle instance;
	
	[HideInInspector]
	public VungleApi api;
	
	/// <summary>
	/// Public and one-shot: cleared after each view, paid or not.
	/// </summary>
	public System.Action rewardAction;

	public event System.Action VungleAdStart;
	private event System.Action VungleAdEnd;
	public event System.Action<bool> VungleAdView;
	
	void Start() {
		DontDestroyOnLoad(gameObject);
		instance = this;
		gameObject.name = "Vungle";
		// The dummy backend is not initialised; it never reports a video.
		if (GameState.Instance.HasUnlimitedMoves == true) {
			api = new VungleDummyApi();
		}
		else if (BuildConfiguration.Instance.platform == BuildConfiguration.Platform.Standard && Application.platform == RuntimePlatform.Android) {
			api = new VungleAndroidApi();
			api.Init("VUNGLE_ANDROID_APP_ID");
		} 
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			api = new VungleiPhoneApi();
			api.Init("VUNGLE_IOS_APP_ID");
		} 
		else {
			api = new VungleDummyApi();
		}
	}

	/// <summary>
	/// Before Start has chosen a backend, it answers once after a one-second wait instead of at
	/// once.
	/// </summary>
	public void IsAdAvailable(System.Action<Availability.Status> availabilityCallback)
	{
		if(api == null)
		{
			Debug.Log("waiting for vungle to boot");
			StartCoroutine(CheckAvailabilityInABit(availabilityCallback));
		}
		else
		{
			Debug.Log("vungle booted");
			availabilityCallback(api.IsVideoAvailable() ? Availability.Status.Available : Availability.Status.Unavailable);
		}
	}

	public void ShowAd(System.Action onAdReward, System.Action onAdExit)
	{
		// Handlers accumulate with += until the end and view callbacks fire and clear them; the
		// close button is always requested.
		rewardAction += onAdReward;
		VungleAdEnd += onAdExit;
		api.DisplayIncentivizedAdvert(KontagentApi.Instance.UserId, true);
	}

	private IEnumerator CheckAvailabilityInABit(System.Action<Availability.Status> availabilityCallback)
	{
		yield return new WaitForSeconds(1.0f);
		availabilityCallback(api.IsVideoAvailable() ? Availability.Status.Available : Availability.Status.Unavailable);
	}

	//unity events, should only be triggered by native code
	
	public void onVungleAdStart(string dummy)
	{
		if(VungleAdStart != null)
		{
			VungleAdStart();
		}
	}
	
	/// <summary>
	/// Exit handlers fire once per ad end and are then cleared.
	/// </summary>
	public void onVungleAdEnd(string dummy)
	{
		if(VungleAdEnd != null)
		{
			VungleAdEnd();
		}
		
		VungleAdEnd = null;
	}
	
	public void onVungleAdView(string result)
	{
		// Only the exact string "true" counts as a completed view.
		bool bResult = (result == "true");
		if(VungleAdView != null) 
		{ 
			VungleAdView(bResult); 
		}
		
		// Only a completed view ("true") pays out; with no pending handler the trial is unlocked
		// and tracked instead. A view left unfinished drops its reward.
		if(bResult)
		{
			if(rewardAction != null)
			{
				rewardAction();
				rewardAction = null;
			}
			else
			{
				KontagentApi.Instance.TrackCustomEvent("video_vungle_reward", new KontagentApi.CustomEventParams {
					subtype1 = "video",
					subtype2 = "vungle"
				});
			
				if (PhantasmBinding.IsAvailable) {
					PhantasmBinding.TrackVideoEnd("vungle", "Boomtown Trial");
				}

    		    GameState.Instance.UnlockBoomTownTrial();
			}
		}
		else
		{
			rewardAction = null;
		}
	}
}
