/*
 * Picks a video-ad backend for the platform in Start and steps it through a State machine.
 * SetState sends the backend call for each state it enters, and the string-taking on* callbacks
 * move the machine as results arrive. IsAdAvailable polls that state from a coroutine. ShowAd
 * queues reward and exit handlers that the item-ready and closed callbacks fire once and then
 * drop.
 */
using UnityEngine;
using System.Collections;

public class BrandBoost : MonoBehaviour, IVideoAdProvider {

	public static BrandBoost instance;
	
	public string itemKey;

	[HideInInspector]
	public BrandBoostApi api;

	private event System.Action<string> BrandBoostClosed;
	public  event System.Action onVideoWatched;
	
	/// <summary>
	/// Starts as Uninitialised, the enum's first member, so the SetState(Initialising) in Start is
	/// not skipped as a repeat.
	/// </summary>
	private State m_state;

	void Start() {

		DontDestroyOnLoad(gameObject);
		instance = this;
		gameObject.name = "BrandBoost";
		// With unlimited moves the dummy backend is chosen and Start returns before SetState, so
		// no Init is sent and the state stays Uninitialised.
		if (GameState.Instance.HasUnlimitedMoves == true) {
			api = new BrandBoostDummyApi();
			return;
		}
		else if (BuildConfiguration.Instance.platform == BuildConfiguration.Platform.Standard && Application.platform == RuntimePlatform.Android) {
			api = new BrandBoostAndroidApi();
			api.AllowItemKey("boomtown");
		} 
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			api = new BrandBoostiPhoneApi();
			api.AllowItemKey("boomtown");
		} 
		else {
			api = new BrandBoostDummyApi();
		}
		SetState(State.Initialising);
	}

	void OnDestroy()
	{
		api.OnShutdown();

	}
	
	/// <summary>
	/// Ignores a repeat of the current state; otherwise it runs the old state's exit step, then the
	/// new state's entry call, and only then records the new state.
	/// </summary>
	private void SetState(State newState)
	{
		
		if (newState == m_state) return;
		
		Debug.Log("bb going from " + m_state + " to " + newState);
		
		switch (m_state) {
			case State.RequestVid:
			case State.VideoAvailable:
			case State.VideoPlaying:
				// Relies on the enum order: leaving a video state for RequestVid or lower shuts
				// the session down first. So VideoPlaying to RequestVid calls MiniShutdown and
				// then RequestVideo, while RequestVid to VideoAvailable sends nothing.
				if (newState <= State.RequestVid) {
					Debug.Log("mini shutdown");
					api.MiniShutdown();
				}
				break;
		}
		
		switch (newState) {
			case State.Initialising:
				Debug.Log("bb init");
				InitParams initParams = GetInitParams(KeyType.Release);
				api.Init(KontagentApi.Instance.UserId, "veldenia", initParams.SiteName, initParams.GameName);
				break;
			case State.RequestVid:
				Debug.Log("bb requesting vid");
				api.RequestVideo();
				break;
			case State.VideoPlaying:
				api.Launch();
				break;
		}
		
		m_state = newState;
	}

	public void onWildTangentInitialised(string isAvailableStr)
	{
		Debug.Log("WT init result " + isAvailableStr);
		if (isAvailableStr == "true") {
			// Passes through Initialised, which has no entry call, so that the next step requests
			// the first video.
			SetState(BrandBoost.State.Initialised);
			SetState(BrandBoost.State.RequestVid);
		}
		else {
			SetState(BrandBoost.State.Uninitialised);
		}
	}

	private InitParams GetInitParams(KeyType keyType)
	{
		if (BuildConfiguration.Instance.platform == BuildConfiguration.Platform.Standard && Application.platform == RuntimePlatform.Android) {
			string gameName = (keyType == KeyType.Test) ? "tripletownandroid_test" : "tripletownandroid";
			return new InitParams {
				SiteName = "tripletownandroid_v1",
				GameName = gameName
			};
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			string gameName = (keyType == KeyType.Test) ? "tripletownios_test" : "tripletownios";
			return new InitParams {
				SiteName = "tripletownios_v1",
				GameName = gameName
			};
		}
		return new InitParams {};
	}
	
	private struct InitParams
	{
		public string SiteName;
		public string GameName;
	}
	
	private enum KeyType
	{
		Test,
		Release
	}
	
	private enum State
	{
		Uninitialised,
		Initialising,
		Initialised,
		RequestVid,
		VideoAvailable,
		VideoPlaying
	}

	/// <summary>
	/// Checks at once and then each second for about seven seconds of real time, calling the
	/// callback exactly once. It reports Available when a video is playing, or when the backend
	/// reports one while a video is being requested, and Unavailable at the deadline.
	/// </summary>
	private IEnumerator TimeoutAdRequest(System.Action<Availability.Status> availabilityCallback)
	{
		float endTime = Time.realtimeSinceStartup + 7.0f;
		while(Time.realtimeSinceStartup <= endTime)
		{
			Debug.Log("bb waiting for ad in " + m_state);
			if(m_state == BrandBoost.State.VideoPlaying)
			{
				availabilityCallback(Availability.Status.Available);
				yield break;
			}
			bool isNearVideoState = (m_state == BrandBoost.State.RequestVid || m_state == BrandBoost.State.VideoAvailable);
			if(isNearVideoState && IsAvailable())
			{
				Debug.Log("got bb ad");
				SetState(BrandBoost.State.VideoAvailable);
				availabilityCallback(Availability.Status.Available);
				yield break;
			}
			else
			{
				Debug.Log("...no luck yet");
			}
			yield return new WaitForSeconds(1.0f);
		}

		Debug.Log("timed out waiting for bb");
		availabilityCallback(Availability.Status.Unavailable);
	}

	public void IsAdAvailable(System.Action<Availability.Status> availabilityCallback)
	{
		StartCoroutine(TimeoutAdRequest(availabilityCallback));
	}

	/// <summary>
	/// Handlers are queued before launching; if the state is already VideoPlaying, SetState returns
	/// early and Launch is not sent again.
	/// </summary>
	public void ShowAd(System.Action onAdReward, System.Action onAdExit)
	{
		onVideoWatched += onAdReward;
		BrandBoostClosed += (string reason) => { onAdExit(); };
		SetState(BrandBoost.State.VideoPlaying);
	}

	public bool IsAvailable()
	{
		return (api != null) && api.IsAvailable();
	}

	public void onBrandBoostCampaignReady(string itemKey)
	{
		Debug.Log("onBrandBoostCampaignReady " + itemKey);
		api.RetrieveItemKey();
	}

	public void onBrandBoostRetrievedItemKey(string itemKey)
	{
		this.itemKey = itemKey;      
	}
	
	/// <summary>
	/// A pending ShowAd reward is paid once and cleared; with none pending, the trial unlock is
	/// granted instead.
	/// </summary>
	public void onBrandBoostItemReady(string itemKey)
	{
		Debug.Log("BB item ready recieved in state " + m_state);
		if(onVideoWatched != null)
		{
			onVideoWatched();
			onVideoWatched = null;
		}
		else
		{
		    GameState.Instance.UnlockBoomTownTrial();
		}
	}

	/// <summary>
	/// Exit handlers run and are cleared before any state change. For "Error" the machine drops to
	/// Initialised first, which shuts the session down, so the last step to RequestVid asks for a
	/// fresh video. Other reasons from VideoPlaying do the same shutdown and request in one step.
	/// </summary>
	public void onBrandBoostClosed(string reason)
	{
		if(BrandBoostClosed != null)
		{
			BrandBoostClosed(reason);
		}
		
		BrandBoostClosed = null;

		if(reason == "Error")
		{
			SetState(BrandBoost.State.Initialised);
		}

		// Any reason but "Success" drops the pending reward, so a later item-ready callback
		// unlocks the trial instead.
		if(reason != "Success")
		{
			onVideoWatched = null;
		}

		Debug.Log("bb closed in state " + m_state + " with reason " + reason);
		SetState(BrandBoost.State.RequestVid);
	}
}
