// Stand-in for the engine's ads service (UnityEngine.Advertisements): on this Android device it is
// supported; once initialised its rewarded placement is ready, and showing it plays the video to its
// end at once.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static string gameId { get; private set; }
		public static bool testMode { get; private set; }

		public static bool isSupported {
			get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
		}

		public static void Initialize(string appId, bool test)
		{
			gameId = appId;
			testMode = test;
		}

		public static bool isReady(string placement)
		{
			return gameId != null;
		}

		public static void Show(string placement, ShowOptions options)
		{
			Debug.Log("Video plays");
			if (options != null && options.resultCallback != null)
				options.resultCallback(ShowResult.Finished);
		}
	}
}
