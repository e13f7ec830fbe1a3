/*
 * Defines the three operations Vungle needs. It provides a dummy that does nothing and never has a
 * video, and an iOS bridge whose methods each call one native function.
 */
using UnityEngine;

public abstract class VungleApi 
{
	public abstract void Init(string appId);
    public abstract bool IsVideoAvailable();
    public abstract void DisplayIncentivizedAdvert(string userId, bool showCloseButton);
}

public class VungleDummyApi : VungleApi
{
	public override void Init (string appId)
	{
	}

	/// <summary>
	/// Always false, so Vungle reports Unavailable, and WatchVideo removes itself unless BrandBoost
	/// has a video.
	/// </summary>
	public override bool IsVideoAvailable ()
	{
		return false;
	}
	
	public override void DisplayIncentivizedAdvert (string userId, bool showCloseButton)
	{
	}
}

/// <summary>
/// iOS bridge to functions linked statically into the app binary ("__Internal"), as the Android one
/// calls its Java activity.
/// </summary>
public class VungleiPhoneApi : VungleApi
{
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void VunglePlugin_Init(string appId);
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern bool VunglePlugin_IsVideoAvailable();
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void VunglePlugin_DisplayIncentivizedAdvert(string userId, bool showCloseButton);

	public override void Init(string appId)
	{
		VunglePlugin_Init(appId);
	}

	public override bool IsVideoAvailable()
	{
		return VunglePlugin_IsVideoAvailable();
	}

	public override void DisplayIncentivizedAdvert(string userId, bool showCloseButton)
	{
		VunglePlugin_DisplayIncentivizedAdvert(userId, showCloseButton);
	}
}
