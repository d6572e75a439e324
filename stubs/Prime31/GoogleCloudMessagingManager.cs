// Stand-in for Prime31's GoogleCloudMessagingManager (push callbacks): the events the game
// subscribes to, raised by GoogleCloudMessaging.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleCloudMessagingManager
	{
		public static event Action<string> registrationSucceededEvent;
		public static event Action<string> registrationFailedEvent;
		public static event Action<Dictionary<string, object>> notificationReceivedEvent;

		internal static void registrationSucceeded(string registrationId)
		{
			registrationSucceededEvent?.Invoke(registrationId);
		}

		internal static void notificationReceived(Dictionary<string, object> data)
		{
			notificationReceivedEvent?.Invoke(data);
		}
	}
}
