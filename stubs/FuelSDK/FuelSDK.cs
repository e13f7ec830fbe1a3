// Stand-in for the Fuel SDK's notification settings: the device keeps which notification types
// are turned off; all are on at first.
using System.Collections.Generic;

namespace FuelSDKWrapper
{
	public static class FuelSDK
	{
		public enum NotificationType { promo }

		static readonly HashSet<NotificationType> s_disabled = new HashSet<NotificationType>();

		public static bool IsNotificationEnabled(NotificationType type)
		{
			return !s_disabled.Contains(type);
		}

		public static void EnableNotification(NotificationType type)
		{
			s_disabled.Remove(type);
		}

		public static void DisableNotification(NotificationType type)
		{
			s_disabled.Add(type);
		}
	}
}
