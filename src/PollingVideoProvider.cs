using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A video service that can only be asked whether a video is ready: the answer to IsAdAvailable
/// comes from asking once a second, Available as soon as one is, Unavailable after PollSeconds.
/// </summary>
public abstract class PollingVideoProvider : MonoBehaviour, IVideoAdProvider
{
	const float PollSeconds = 7f;

	public abstract void IsAdAvailable(Action<Availability.Status> availabilityCallback);
	public abstract void ShowAd(Action onAdReward, Action onAdExit);
	protected abstract bool IsAdAvailable();

	protected void StartAvailabilityPoll(Action<Availability.Status> availabilityCallback)
	{
		StartCoroutine(Poll(availabilityCallback));
	}

	IEnumerator Poll(Action<Availability.Status> availabilityCallback)
	{
		for (float waited = 0f; waited <= PollSeconds; waited += 1f) {
			if (IsAdAvailable()) {
				availabilityCallback(Availability.Status.Available);
				yield break;
			}
			yield return new WaitForSeconds(1f);
		}
		availabilityCallback(Availability.Status.Unavailable);
	}
}
