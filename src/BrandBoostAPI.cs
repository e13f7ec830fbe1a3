/*
 * Defines the backend contract that BrandBoost drives, with two implementations: a dummy whose
 * calls do nothing and which never reports a video, and an iOS bridge whose methods each forward
 * to one native function. BrandBoost picks one per platform in Start and only talks to the
 * abstract type.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// IsAvailable is what BrandBoost polls for a ready video; IsBooted answers true in both the dummy
/// and the iOS versions.
/// </summary>
public abstract class BrandBoostApi {

    public abstract void Init(string userId, string partnerName, string siteName, string gameName);
    public abstract bool IsBooted();
    public abstract void AllowItemKey(string itemKey);
	public abstract void RetrieveItemKey();
    public abstract void MiniShutdown();
    public abstract void RequestVideo();
    public abstract void Launch();
    public abstract void OnShutdown();
	public abstract bool IsAvailable();
}

public class BrandBoostDummyApi : BrandBoostApi 
{
	public override void Init (string userId, string partnerName, string siteName, string gameName)
	{
	}
	
    public override bool IsBooted ()
    {
		return true;
    }

	public override void AllowItemKey(string itemKey)
	{
	}

	public override void RetrieveItemKey()
	{
	}
	
	public override void Launch()
    {		
	}

    public override void MiniShutdown()
    {
    }

    public override void RequestVideo()
    {
    }
	
	public override void OnShutdown()
	{
	}
	
	/// <summary>
	/// Always false, so with the dummy BrandBoost's availability check never succeeds and reports
	/// Unavailable after its timeout.
	/// </summary>
	public override bool IsAvailable()
	{
		return false;
	}
}

public class BrandBoostiPhoneApi : BrandBoostApi  //iOS
{
	
	/// <summary>
	/// "__Internal" binds each extern to a function linked statically into the app binary, as iOS
	/// builds need, rather than to a separate library.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void BrandBoostPlugin_Init(string userId, string partnerName, string siteName, string gameName);
	
	[DllImport ("__Internal")]
	private static extern void BrandBoostPlugin_AllowItemKey(string itemKey);


	[DllImport ("__Internal")]
	private static extern void BrandBoostPlugin_RetrieveItemKey();

	[DllImport ("__Internal")]
	private static extern void BrandBoostPlugin_Launch();
	
	[DllImport ("__Internal")]
	private static extern void BrandBoostPlugin_OnShutdown();

	[DllImport ("__Internal")]
	private static extern bool BrandBoostPlugin_IsAvailable();

	[DllImport ("__Internal")]
	private static extern bool BrandBoostPlugin_RequestVideo();

	[DllImport ("__Internal")]
	private static extern bool BrandBoostPlugin_MiniShutdown();
	
	public override void Init (string userId, string partnerName, string siteName, string gameName)
	{
		BrandBoostPlugin_Init(userId, partnerName, siteName, gameName);
	}
	
	public override bool IsBooted()
	{
		return true;
	}

	public override void AllowItemKey(string itemKey)
	{
		BrandBoostPlugin_AllowItemKey(itemKey);
	}
	
	public override void RetrieveItemKey ()
	{
		BrandBoostPlugin_RetrieveItemKey();
	}

    public override void MiniShutdown()
    {
        BrandBoostPlugin_MiniShutdown();
    }

    /// <summary>
    /// The bool results of the native functions for this call and for MiniShutdown are discarded.
    /// </summary>
    public override void RequestVideo()
    {
        BrandBoostPlugin_RequestVideo();
    }

	public override void Launch ()
	{
		BrandBoostPlugin_Launch();
	}
	
	public override void OnShutdown ()
	{
		BrandBoostPlugin_OnShutdown();
	}
	
	public override bool IsAvailable()
	{
		return BrandBoostPlugin_IsAvailable();
	}
}
