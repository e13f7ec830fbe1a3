/*
 * A push button that asks the leaderboard service for a Game Center sign-in and destroys itself
 * when sign-in is moot: off iPhone, without Game Center, or already online.
 */
using UnityEngine;

class GameCenterSignIn : PushButton {

    public override void InitializeButtonState() {

        Leaderboards.Instance.OnlineStatusChanged += OnOnlineStatusChanged;
        // Runs the check at once rather than waiting for the first status change.
        OnOnlineStatusChanged();
    }

    public void OnDestroy() {

       Leaderboards.Instance.OnlineStatusChanged -=  OnOnlineStatusChanged;
    }


    public override void DoButtonAction() {

        Leaderboards.Instance.SignInGameCenter(true);
    }

    public void OnOnlineStatusChanged() {

        if (BuildConfiguration.Instance.platform != BuildConfiguration.Platform.iPhone ||
            !GameCenterBinding.isGameCenterAvailable() ||
            Leaderboards.Instance.EnableOnline) {

            DestroyObject(gameObject);
        }
    }
}
