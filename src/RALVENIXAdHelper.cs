using UnityEngine;

/// <summary>
/// Ads through IronSource. One instance lives across scenes: it starts the ad network, keeps an
/// interstitial loaded, shows it once enough time has passed, and pays out rewarded videos.
/// </summary>
public class RALVENIXAdHelper : MonoBehaviour
{
	public static RALVENIXAdHelper instance;

	/// <summary>
	/// Seconds since the last interstitial.
	/// </summary>
	public static float interstitialTimer = 0f;

	// Where the rewarded video now playing was started from, logged with its reward.
	static string rewardedVideoSource = string.Empty;

	void Awake()
	{
		if(instance)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(this.gameObject);

		// Subscribed only by the kept instance, so a reward is paid once.
		IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
	}

	void OnDestroy()
	{
		IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialAdReadyEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
	}

	void Start()
	{
		IronSource.Agent.init(GameConstants.IRONSOURCE_APPLICATION_KEY);
		IronSource.Agent.loadInterstitial();
	}

	void Update()
	{
		interstitialTimer += Time.deltaTime;
	}

	public static bool shouldShowInterstitial()
	{
		return interstitialTimer >= GameConstants.InterstitialTimer;
	}

	/// <summary>
	/// Shows the loaded interstitial when it is time and no purchase removed ads, then counts
	/// again from zero and loads the next one.
	/// </summary>
	public void CheckForInterstitial()
	{
		if (!GameConstants.isIAPBought && shouldShowInterstitial() && GameConstants.isInterstitialLoaded)
		{
			GameConstants.isInterstitialLoaded = false;
			IronSource.Agent.showInterstitial();
			interstitialTimer = 0f;
			IronSource.Agent.loadInterstitial();
		}
	}

	/// <summary>
	/// Plays a rewarded video for a placement (GameConstants.RVP_*); source names the screen it
	/// was started from.
	/// </summary>
	public static void ShowRewardedVideo(string placement, string source)
	{
		rewardedVideoSource = source;
		IronSource.Agent.showRewardedVideo(placement);
	}

	void InterstitialAdReadyEvent()
	{
		GameConstants.isInterstitialLoaded = true;
	}

	void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
	{
		switch (placement.getPlacementName())
		{
			case GameConstants.RVP_EndScreenReward:
				AddCoins(DynamicConstants.levelEndCoinsVideo);
				break;
			case GameConstants.RVP_InGameCoins:
				AddCoins(StoreConstants.Rewarded_Coins);
				break;
			case GameConstants.RVP_InGameMoves:
				StoreConstants.totalMoves += StoreConstants.Rewarded_Moves;
				break;
			case GameConstants.RVP_StoreCoins:
				AddCoins(StoreConstants.CoinPack_Free);
				break;
			case GameConstants.RVP_StoreMoves:
				StoreConstants.totalMoves += StoreConstants.MovePack_Free;
				break;
		}
		GameConstants.totalVideosWatched++;
		RALVENIXFireBaseHelper.LogFireBaseEvent("rewarded_video_watched", "placement", placement.getPlacementName());
		RALVENIXFireBaseHelper.LogFireBaseEvent("rewarded_video_watched", "source", rewardedVideoSource);
	}

	// Coins from a video count as earned, not bought.
	void AddCoins(int coins)
	{
		StoreConstants.totalCoins += coins;
		StoreConstants.earnedCoins += coins;
	}
}
