#if UNITY_ANDROID
using UnityEngine;
using GooglePlayGames.Android;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	class PlayGamesClientFactory
	{
		internal static IPlayGamesClient GetPlatformPlayGamesClient()
		{
			if (Application.isEditor)
			{
				return new DummyClient();
			}
			return new AndroidClient();
		}
	}
}
#endif
