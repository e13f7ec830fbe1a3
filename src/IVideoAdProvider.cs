using System;

/// <summary>A rewarded video service: whether it has a video, and showing one.</summary>
public interface IVideoAdProvider
{
	void IsAdAvailable(Action<Availability.Status> availabilityCallback);
	void ShowAd(Action onAdReward, Action onAdExit);
}

public class Availability
{
	public enum Status { Available, Unavailable }
}
