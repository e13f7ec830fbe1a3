/*
 * Wraps Unity Ads rewarded video in the polling provider: Awake initializes the SDK with the
 * platform's game ID, IsAdAvailable reports Unavailable at once on unsupported platforms or else
 * starts the base poll, and ShowAd plays the rewarded placement.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

internal class UnityAdsVideoProvider : PollingVideoProvider
{
    [SerializeField]
    private string androidGameID;

    [SerializeField]
    private string iOSGameID;

    [SerializeField]
    private bool isTest;
    
    public override void IsAdAvailable(Action<Availability.Status> availabilityCallback) {
        if (!Advertisement.isSupported) {
            availabilityCallback.Invoke(Availability.Status.Unavailable);
            
            return;
        }
        
        StartAvailabilityPoll(availabilityCallback);
    }

    public override void ShowAd(Action onAdReward, Action onAdExit) {
        var options = new ShowOptions {
            pause = true,
            resultCallback = res => {
                // Only a Finished result grants the reward; skipped or failed shows still reach
                // onAdExit below.
                if (res == ShowResult.Finished) {
                    onAdReward();
                }

                onAdExit();
            }
        };

        Advertisement.Show(s_rewardPlacement, options);
    }

    protected override bool IsAdAvailable() => Advertisement.isReady(s_rewardPlacement);

    private void Awake() {
        if (!Advertisement.isSupported) {
            return;
        }

        // Every non-Android platform, including the editor, gets the iOS game ID.
        var gameId = Application.platform == RuntimePlatform.Android ? androidGameID : iOSGameID;

        Advertisement.Initialize(gameId, isTest);
    }

    private static readonly string s_rewardPlacement = "rewardedVideoZone";
}
