/*
 * Shows a sign-in button only on Android Google builds while sign-in is still needed, and hides it
 * otherwise; each button updates on Leaderboards online-status events, and RecheckState applies
 * the same rule to all of them at once.
 */
using System.Collections.Generic;
using UnityEngine;

class GoogleGameServicesSignIn : PushButton {
  public static void RecheckState() {
    IEnumerable<GoogleGameServicesSignIn> buttons =
        FindObjectsOfType(typeof(GoogleGameServicesSignIn)) as IEnumerable<GoogleGameServicesSignIn>;
    bool required = IsGGSSignInRequired();
    foreach (var button in buttons) {
      button.gameObject.SetActive(required);
    }
  }

  public override void InitializeButtonState() {
    // Subscribing before the immediate call keeps later changes in sync; OnDestroy unsubscribes so
    // Leaderboards keeps no handler on a destroyed button.
    Leaderboards.Instance.OnlineStatusChanged += OnOnlineStatusChanged;
    OnOnlineStatusChanged();
  }

  public void OnDestroy() {
    Leaderboards.Instance.OnlineStatusChanged -= OnOnlineStatusChanged;
  }

  public override void DoButtonAction() {
    AndroidGoogleGameServices.StartConnection();
  }

  public void OnOnlineStatusChanged() {
    // Hide this button if already signed in
    gameObject.SetActive(IsGGSSignInRequired());
  }

  private static bool IsGGSSignInRequired() {
    if (BuildConfiguration.Instance.platform != BuildConfiguration.Platform.AndroidGoogle) {
      return false;
    }
    // The button hides only when online is enabled and a session already exists; either one
    // missing keeps it shown.
    if (Leaderboards.Instance.EnableOnline && AndroidGoogleGameServices.IsSignedIn()) {
      return false;
    }
    return true;
  }
}
