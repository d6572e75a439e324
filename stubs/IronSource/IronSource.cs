// Stand-in for the IronSource ad SDK's agent (IronSource.Agent): no network; an ad plays at once,
// as logged lines, and a rewarded video raises its reward for its placement.
using UnityEngine;

public class IronSource
{
	public static IronSource Agent = new IronSource();

	string appKey;
	bool interstitialLoaded;

	public void init(string appKey)
	{
		this.appKey = appKey;
		Debug.Log("IronSource: init " + appKey);
	}

	public void setConsent(bool consent)
	{
		Debug.Log("IronSource: consent " + consent);
	}

	/// <summary>
	/// Loads at once once the SDK is started, and raises the ready event.
	/// </summary>
	public void loadInterstitial()
	{
		if (appKey == null)
		{
			Debug.Log("IronSource: not initialized, no interstitial loaded");
			return;
		}
		interstitialLoaded = true;
		IronSourceEvents.InterstitialAdReady();
	}

	/// <summary>
	/// Plays the loaded interstitial, which is then used up.
	/// </summary>
	public void showInterstitial()
	{
		if (!interstitialLoaded)
		{
			Debug.Log("IronSource: no interstitial loaded");
			return;
		}
		interstitialLoaded = false;
		Debug.Log("IronSource: interstitial shown");
	}

	public void showRewardedVideo(string placementName)
	{
		if (appKey == null)
		{
			Debug.Log("IronSource: not initialized, no rewarded video");
			return;
		}
		Debug.Log("IronSource: rewarded video shown " + placementName);
		IronSourceEvents.RewardedVideoAdRewarded(new IronSourcePlacement(placementName));
	}
}
