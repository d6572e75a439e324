// Stand-in for Prime31's GoogleIABManager (Google Play billing callbacks): the events the game
// subscribes to, raised by GoogleIAB.
using System;

namespace Prime31
{
	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;

		internal static void billingSupported()
		{
			billingSupportedEvent?.Invoke();
		}

		internal static void billingNotSupported(string error)
		{
			billingNotSupportedEvent?.Invoke(error);
		}
	}
}
