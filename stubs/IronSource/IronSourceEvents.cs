// Stand-in for the IronSource ad SDK's events (IronSourceEvents): raised by the stand-in agent.
using System;

public class IronSourceEvents
{
	public static event Action onInterstitialAdReadyEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

	internal static void InterstitialAdReady()
	{
		if (onInterstitialAdReadyEvent != null)
		{
			onInterstitialAdReadyEvent();
		}
	}

	internal static void RewardedVideoAdRewarded(IronSourcePlacement placement)
	{
		if (onRewardedVideoAdRewardedEvent != null)
		{
			onRewardedVideoAdRewardedEvent(placement);
		}
	}
}
