/*
 * Shows the current challenge count on this object's text and hides the parent object when the
 * count is zero or less. The count is read once at Start and refreshed on each count-updated event
 * until the object is destroyed.
 */
using System;
using UnityEngine;

public class OverrideLabelWithChallengeCount : MonoBehaviour {
  Action<string> m_setText;

  void Awake() {
    m_setText = FindTextSetter();
  }

  void Start() {
    SetChallengeText(FuelSDKTripleTownIntegration.ChallengeCount);

    EventHub.StartListeningForEvent(
      PropellerEvents.OnChallengeCountUpdated, OnChallengeUpdated);
  }

  /// <summary>
  /// Prefers a WrapText component and falls back to TextMesh; it is resolved once in Awake so Start
  /// and later events only call the stored setter.
  /// </summary>
  Action<string> FindTextSetter() {
    var textWrapper = GetComponent<WrapText>();
    if (textWrapper != null) {
      return val => textWrapper.text = val;
    } else {
      TextMesh textMesh = GetComponent<TextMesh>();
      return val => textMesh.text = val;
    }
  }

  void OnDestroy() {
    EventHub.StopListeningWith(OnChallengeUpdated);
  }

  void OnChallengeUpdated(object newChallengeCount) {
    SetChallengeText((int)newChallengeCount);
  }

  void SetChallengeText(int newChallengeCount) {
    bool shouldShow = newChallengeCount > 0;
    transform.parent.gameObject.SetActive(shouldShow);

    if (shouldShow) {
      m_setText(newChallengeCount.ToString());
    }
  }
}
