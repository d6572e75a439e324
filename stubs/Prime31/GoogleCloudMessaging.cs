// Stand-in for Prime31's GoogleCloudMessaging (Android push): register answers with a generated
// registration id; notifications that the host queues are delivered on checkForNotifications.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class GoogleCloudMessaging
	{
		// Host: notifications waiting on the device, delivered in order and then removed.
		public static List<Dictionary<string, object>> queuedNotifications = new List<Dictionary<string, object>>();

		public static void checkForNotifications()
		{
			List<Dictionary<string, object>> due = new List<Dictionary<string, object>>(queuedNotifications);
			queuedNotifications.Clear();
			foreach (Dictionary<string, object> data in due)
			{
				GoogleCloudMessagingManager.notificationReceived(data);
			}
		}

		public static void register(string gcmSenderId)
		{
			string registrationId = Guid.NewGuid().ToString("N");
			Debug.Log("GCM: registered with sender " + gcmSenderId);
			GoogleCloudMessagingManager.registrationSucceeded(registrationId);
		}
	}
}
