/*
 * Tests store prices, push registration and location permission through fake platform classes
 * (GoogleIAB, GoogleCloudMessaging, EtceteraAndroid, MoPubAndroid) whose static state each test
 * sets first. The permission tests share the permissions and popup fields that PermissionsScreen
 * fills.
 */
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>Store prices, push notifications, and location permission and consent.</summary>
public class ServicesTests : GameTest
{
	static IAPProduct Pack(string id, string price)
	{
		return new IAPProduct { productId = "com.ralnovan.decisions." + id, price = price, currencyCode = "INR" };
	}

	[Fact]
	public void StorePricesComeFromTheCatalogueOnlyWhenBillingIsSupported()
	{
		// DynamicPrices is static. The original array is kept so the finally block can restore it
		// for other tests.
		string[] defaults = G2WIAPHelper.DynamicPrices;
		try
		{
			Make("IAP").AddComponent<G2WIAPHelper>();
			Host.Frame();
			// Without billing support, the array reference itself is left untouched.
			Assert.Same(defaults, G2WIAPHelper.DynamicPrices);

			Host.Reset();
			// The catalogue is given out of order. Prices come back ordered coinpack_1 to
			// coinpack_3, then movepack_1 to movepack_3, giving 65, 130, 200, 70, 140, 250.
			GoogleIAB.DeclareSupportedForTest(new List<IAPProduct> {
				Pack("movepack_3", "250.00"), Pack("coinpack_1", "65.00"), Pack("movepack_1", "70.00"),
				Pack("coinpack_3", "200.00"), Pack("movepack_2", "140.00"), Pack("coinpack_2", "130.00") });
			Make("IAP").AddComponent<G2WIAPHelper>();
			// A second helper is added. Only one survives, as the Assert.Single below checks.
			Make("IAP again").AddComponent<G2WIAPHelper>();
			Host.Frame();
			Assert.Equal(new[] { "65.00", "130.00", "200.00", "70.00", "140.00", "250.00" }, G2WIAPHelper.DynamicPrices);
			Assert.Single(Object.FindObjectsOfType<G2WIAPHelper>());
		}
		finally
		{
			GoogleIAB.DeclareSupportedForTest(null);
			G2WIAPHelper.DynamicPrices = defaults;
		}
	}

	static Dictionary<string, object> Notification(string url)
	{
		return new Dictionary<string, object> { { "badge", "1" }, { "message", "New chapter" }, { "open_url", url } };
	}

	[Fact]
	public void PushRegistrationReachesTheServerAndANotificationOpensItsUrlOnce()
	{
		// Cleared so the first queued notification may open its URL.
		GameConstants.isPNSURLOpened = false;
		GoogleCloudMessaging.queuedNotifications.Clear();
		GoogleCloudMessaging.queuedNotifications.Add(Notification("http://promo.example/sale"));
		// Two notifications are queued, but only the first URL opens and the queue ends empty.
		GoogleCloudMessaging.queuedNotifications.Add(Notification("http://promo.example/other"));
		using (GameServer server = new GameServer(dataPath))
		{
			Make("PNS").AddComponent<G2WPNSAndroid>();
			Host.Frames(2);
			// The registration id is read back from the log line; its spelling must match exactly.
			string id = Host.Log.Single(line => line.StartsWith("Registration Recieved ")).Substring("Registration Recieved ".Length);
			// The same query string is expected both on the POST URL and as its body.
			string query = "?registration_id=" + id + "&app_id=YOUR_PNS_APP_ID&app_version=1.0&apns_env=production";
			GameServer.Post post = Assert.Single(server.posts);
			Assert.Equal("POST", post.method);
			Assert.Equal("http://androidpns.ralnovan.example/android_devices/add" + query, post.url);
			Assert.Equal(query, post.body);

			// However often focus is lost, a new registration is posted once.
			Host.SendApplicationFocus(false);
			Host.SendApplicationFocus(false);
			GoogleCloudMessaging.register("YOUR_GCM_SENDER_ID");
			Host.Frame();
			Assert.Equal(2, server.posts.Count);
		}
		Assert.Equal(new[] { "http://promo.example/sale" }, Application.openedURLs);
		Assert.Empty(GoogleCloudMessaging.queuedNotifications);
	}

	RALVENIXPermissions permissions;
	GameObject popup;

	/// <summary>A device that has not granted the location permission; MoPub ready and asking.</summary>
	void PermissionsScreen(bool rationale, bool gdprApplies)
	{
		EtceteraAndroid.permissionGranted = false;
		EtceteraAndroid.showRationale = rationale;
		EtceteraAndroid.permissionRequests.Clear();
		EtceteraAndroid.alerts.Clear();
		MoPubAndroid.IsSdkInitialized = true;
		MoPubAndroid.CurrentConsentStatus = MoPubAndroid.Consent.Status.Unknown;
		MoPubAndroid.IsGdprApplicable = gdprApplies;
		MoPubAndroid.consentDialogsShown = 0;
		// The flag is set here; the first-start test checks that showing the popup clears it.
		GameConstants.isShowingLocationPermission = true;
		FlushAnalytics();
		// The popup starts inactive, so popup.activeSelf shows whether the component opened it.
		popup = Make("PermissionsPopup", null, false);
		permissions = Make("Permissions").AddComponent<RALVENIXPermissions>();
		permissions.permissionsPopup = popup;
		Host.Frame();
	}

	[Fact]
	public void FirstStartShowsThePopupAndAcceptRecordsConsentAndRequests()
	{
		PermissionsScreen(false, true);
		Assert.True(popup.activeSelf);
		Assert.False(GameConstants.isShowingLocationPermission);

		permissions.Accept();
		Assert.False(popup.activeSelf);
		Assert.True(GameConstants.askLocationPermission);
		// Counting from Accept, the consent dialog appears after 0.4 s but by 0.6 s. The
		// coarse-location request follows after 0.6 s but by 1.1 s.
		Host.Frame(0.4f);
		Assert.Equal(0, MoPubAndroid.consentDialogsShown);
		Host.Frame(0.2f);
		Assert.Equal(1, MoPubAndroid.consentDialogsShown);
		Assert.Empty(EtceteraAndroid.permissionRequests);
		Host.Frame(0.5f);
		var request = Assert.Single(EtceteraAndroid.permissionRequests);
		Assert.Equal(new[] { "android.permission.ACCESS_COARSE_LOCATION" }, request.permissions);
		FlushAnalytics();
		Assert.Contains("Analytics: gdpr_popup_shown shown=shown", Host.Log);
		Assert.Contains("Analytics: gdpr_popup accept=tap", Host.Log);
	}

	[Fact]
	public void LaterStartsRequestWithoutThePopupAndTheLinksNeedTheNet()
	{
		// Asked before: the device now explains why, so the request goes straight out; MoPub's
		// dialog only where GDPR applies.
		PermissionsScreen(true, false);
		Host.Frames(12);
		Assert.False(popup.activeSelf);
		Assert.Single(EtceteraAndroid.permissionRequests);
		Assert.Equal(0, MoPubAndroid.consentDialogsShown);

		// Granted: nothing is asked again.
		EtceteraAndroid.permissionGranted = true;
		GameConstants.isShowingLocationPermission = true;
		// With permission granted, an explicit ask adds no second request.
		permissions.askForPermissionExplicit();
		Host.Frames(12);
		Assert.Single(EtceteraAndroid.permissionRequests);

		Application.internetReachability = NetworkReachability.NotReachable;
		// Offline, each link raises its own alert (two in all) and opens nothing.
		permissions.OnTermsOfService();
		permissions.OnPrivacyPolicy();
		Assert.Empty(Application.openedURLs);
		Assert.Equal(2, EtceteraAndroid.alerts.Count);
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		permissions.OnTermsOfService();
		permissions.OnPrivacyPolicy();
		Assert.Equal(new[] { "http://www.ralnovan.example/corporate/terms-of-service.asp", "http://www.ralnovan.example/corporate/privacy-policy.asp" }, Application.openedURLs);
	}
}
