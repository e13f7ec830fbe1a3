/*
 * Forwards the three VungleApi calls to Java methods on one activity instance, which the static
 * constructor fetches once on first use of the type.
 */
using UnityEngine;

public class VungleAndroidApi : VungleApi
{
	private static AndroidJavaObject _plugin;

	static VungleAndroidApi()
	{
		using (AndroidJavaClass cls = new AndroidJavaClass("com.veldenia.googlegameservicesinunity.GoogleGameServicesUnityPlayerActivity")) {
			_plugin = cls.CallStatic<AndroidJavaObject>("getInstance");
		}
	}
	
	public override void Init (string appId)
	{
		_plugin.Call("initVungle", appId);
	}
	
    public override bool IsVideoAvailable ()
    {
        return _plugin.Call<bool>("isVideoAvailable");
    }
	
	public override void DisplayIncentivizedAdvert (string userId, bool showCloseButton)
	{
		_plugin.Call("displayIncentivizedAdvert", userId, showCloseButton);
	}
}
