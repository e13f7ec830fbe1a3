/*
 * Keeps the notifications flag in a static field shared by every instance, starting enabled,
 * without calling any SDK.
 */
using FuelSDKWrapper;
using UnityEngine;

namespace VeldeNia.TripleTown
{
  class DummyNotificationsController : INotificationsController {
    static bool s_isNotificationsEnabled = true;

    public bool IsNotificationsEnabled {
      get {
        return s_isNotificationsEnabled;
      }
    }

    public void SetIsNotificationsEnabled(bool isEnabled) {
      s_isNotificationsEnabled = isEnabled;
    }
  }
}
