/*
 * Wraps the SponsorPay BrandEngage plugin as a video ad provider. Start subscribes to the plugin's
 * events, starts it with credentials picked for the platform, and asks for offers one frame later.
 * Response events set m_isVideoAvailable. A finished or failed video clears the flag and sends a
 * new request. The static members reach this component through s_instance, which Start assigns.
 */
using UnityEngine;
using System.Collections;

public class TripleTownBrandEngage : MonoBehaviour, IVideoAdProvider
{
	bool m_isVideoAvailable;
	System.Action m_postVideoRewarder;

	[SerializeField] bool m_isTesting;
	[SerializeField] ServerID m_testServer;
	[SerializeField] ServerID m_androidServer;
	[SerializeField] ServerID m_iOSServer;

	static TripleTownBrandEngage s_instance=null;
	/// <summary>
	/// Reads the instance registered at the end of Start.
	/// </summary>
	public static bool IsVideoAvailable	{ get { return s_instance.m_isVideoAvailable; } }
	public static void StartVideo( System.Action postVideoRewarder )
	{
		// OnVideoCompleted runs this callback when the plugin reports the video finished, then
		// clears it.
		s_instance.m_postVideoRewarder = postVideoRewarder;

		s_instance.DoStartVideo();
	}

	// Common ad provider interface
	public void IsAdAvailable( System.Action<Availability.Status> availabilityCallback)
	{
		// Replies after a fixed 3 second delay with whatever the flag holds at that moment.
		StartCoroutine(CheckAvailabilityInABit( availabilityCallback));
	}

	public void ShowAd (System.Action onAdReward, System.Action onAdExit)
	{
		// Both callbacks run only on completion. The error path calls neither.
		StartVideo( delegate 
 		{
			onAdReward();
			onAdExit();
		}
		);
	}

	SponsorPay.SponsorPayPlugin Plugin	{ get { return SponsorPayPluginMonoBehaviour.PluginInstance; } }
	ServerID Server
	{
		get
		{
			// The testing flag wins over the platform checks. Android is judged by build
			// configuration and iOS by runtime platform. Any other case yields null.
			if ( m_isTesting ) return m_testServer;
			if ((int) BuildConfiguration.Instance.platform == (int) BuildPlatform.Android) return m_androidServer;
			if ( Application.platform == RuntimePlatform.IPhonePlayer) return m_iOSServer;
			return null;
		}
	}

	void Start()
	{
		Plugin.OnBrandEngageRequestResponseReceived += OnVideosAvailable;
		Plugin.OnBrandEngageRequestErrorReceived += OnVideoError;
		Plugin.OnBrandEngageFinished += OnVideoCompleted;

        var server = Server;
        server.Validate();
		Plugin.Start( server.AppID, KontagentApi.Instance.UserId, server.SecurityToken );
		// The first offer request waits one frame after the plugin starts.
		StartCoroutine(RequestVideoNextFrame());

		s_instance = this;
	}

	void OnDestroy()
	{
		s_instance = null;
	}

	[System.Serializable]
	class ServerID
	{
		public string AppID;
		public string SecurityToken;

        public void Validate()
        {
        }
	}

	Availability.Status CurrentAvailability
	{
		get { return m_isVideoAvailable ? Availability.Status.Available : Availability.Status.Unavailable; }

	}

	IEnumerator CheckAvailabilityInABit(System.Action<Availability.Status> availabilityCallback)
	{
		// arbitrarily wait 3 seconds for initial attempt to give backend plenty of time to return
		yield return new WaitForSeconds(3.0f);

		availabilityCallback(CurrentAvailability);
	}

	//======================================================================
	#region Plugin wrappers

	void OnVideosAvailable(bool isAvailable)
	{
		Debug.Log("new video available? "+isAvailable);
		m_isVideoAvailable = isAvailable;
	}

	void OnVideoError(string msg)
	{
		// something wrong happened at the SDK level
		// we should behave as if user closed the BE capsule
		Debug.LogError("sponsorpay brandengage error: "+msg);
		// An error is treated like a closed video: availability is cleared and offers are
		// requested again, with no reward.
		OnPostVideo();
	}

	void OnVideoCompleted()
	{
		m_postVideoRewarder();
		// Clearing it keeps a later completion event from running the same reward again.
		m_postVideoRewarder = null;

		OnPostVideo();
	}

	void OnPostVideo()
	{
		// The flag stays false until the next request response reports otherwise.
		m_isVideoAvailable = false;
		StartCoroutine(RequestVideoNextFrame());
	}
	
	IEnumerator RequestVideoNextFrame()
	{
		yield return null;
		Plugin.RequestBrandEngageOffers( "Coins", true );
	}

	void DoStartVideo()
	{
		Plugin.StartBrandEngage();
	}
	#endregion
}
