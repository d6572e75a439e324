// Stand-in for Prime31's EtceteraAndroid (native alerts, local notifications, runtime permissions):
// alerts and scheduled notifications are logged and kept; checkSelfPermission and
// shouldShowRequestPermissionRationale answer from the state the host sets; permission requests
// are kept.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class EtceteraAndroid
	{
		// Host: the device's answers for every permission asked about.
		public static bool permissionGranted;
		public static bool showRationale;

		// Host: what the game asked of the device, in order.
		public static List<(string title, string message, string positiveButton)> alerts = new List<(string, string, string)>();
		public static List<(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)> notifications = new List<(long, string, string, string, string, int)>();
		public static List<(string[] permissions, int requestCode)> permissionRequests = new List<(string[], int)>();

		public static void showAlert(string title, string message, string positiveButton)
		{
			Debug.Log("Alert: " + title + " " + message + " [" + positiveButton + "]");
			alerts.Add((title, message, positiveButton));
		}

		public static void scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
		{
			Debug.Log("Notification in " + secondsFromNow + " s: " + title + " " + subtitle);
			notifications.Add((secondsFromNow, title, subtitle, tickerText, extraData, requestCode));
		}

		public static bool checkSelfPermission(string permission)
		{
			return permissionGranted;
		}

		public static bool shouldShowRequestPermissionRationale(string permission)
		{
			return showRationale;
		}

		public static void requestPermissions(string[] permissions, int requestCode)
		{
			Debug.Log("Permission request: " + string.Join(", ", permissions));
			permissionRequests.Add((permissions, requestCode));
		}
	}
}
