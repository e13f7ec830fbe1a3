/*
 * Maps the notifications flag onto the Fuel SDK's promo notification type and provides a factory
 * that wraps that controller in a NotificationsWatcher, so each change is also reported to
 * Phantasm. Get builds new instances on every call.
 */
using FuelSDKWrapper;
using UnityEngine;

namespace VeldeNia.TripleTown
{
  public class GrantooNotificationsController : INotificationsController {
    public bool IsNotificationsEnabled {
      get {
        return FuelSDK.IsNotificationEnabled(FuelSDK.NotificationType.promo);
      }
    }

    public void SetIsNotificationsEnabled(bool isEnabled) {
      if (isEnabled) {
        FuelSDK.EnableNotification(FuelSDK.NotificationType.promo);
      } else {
        FuelSDK.DisableNotification(FuelSDK.NotificationType.promo);
      }
    }
  }
  
  public static class NotificationsControllerFactory {
    public static INotificationsController Get() {
      GrantooNotificationsController underlyingController =
        new GrantooNotificationsController();
      return new NotificationsWatcher(underlyingController);
    }
  }
}
