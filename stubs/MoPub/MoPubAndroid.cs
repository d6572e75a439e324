// Stand-in for the MoPub SDK on Android (consent for personalised ads): the SDK's state is held
// here and set by the host; ShowConsentDialog is logged and counted.
using UnityEngine;

public class MoPubAndroid
{
	public static class Consent
	{
		public enum Status
		{
			Unknown
		}
	}

	// Host: the SDK's state.
	public static bool IsSdkInitialized;
	public static Consent.Status CurrentConsentStatus;
	public static bool? IsGdprApplicable;

	// Host: how many times the consent dialog was shown.
	public static int consentDialogsShown;

	public static void ShowConsentDialog()
	{
		Debug.Log("MoPub: consent dialog shown");
		consentDialogsShown++;
	}
}
