using UnityEngine;

public abstract class VungleApi 
{
	public abstract void Init(string appId);
    public abstract bool IsVideoAvailable();
    public abstract void DisplayIncentivizedAdvert(string userId, bool showCloseButton);
}

/// <summary>
/// No-op provider; never reports a video, so ads are never offered.
/// </summary>
public class VungleDummyApi : VungleApi
{
	public override void Init (string appId)
	{
	}

	public override bool IsVideoAvailable ()
	{
		return false;
	}
	
	public override void DisplayIncentivizedAdvert (string userId, bool showCloseButton)
	{
	}
}
