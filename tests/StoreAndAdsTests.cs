/*
 * Tests the chapter end screen, the out-of-coins and out-of-moves popups, and the ad helper's
 * rewarded videos and interstitials, along with the store they open. Each test first builds the ad
 * and save helpers, then a screen or popup, and steps frames so that Start runs. It then checks
 * coin and move totals, scene changes, which store tab is active, and the analytics lines that
 * were logged. The constructor resets the static flags and the story layout every test depends on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Chapter end, the out-of-coins/moves popups, and the ads and store they open.</summary>
public class StoreAndAdsTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test; these fields are
	/// static and would otherwise carry over from an earlier test.
	/// </summary>
	public StoreAndAdsTests()
	{
		GameConstants.isStoreLoaded = false;
		GameConstants.isInterstitialLoaded = false;
		RALVENIXAdHelper.interstitialTimer = 0f;
		StoreUIScript.showStore = null;
		StoreScript.IAP_Source = null;
		// Two stories, each split into two parts; with story 1 and part 1 selected, the tests
		// below treat chapter 15 as the end of a part, which matches 30 chapters over 2 parts.
		DynamicConstants.storyChapters = new int[] { 30, 28 };
		DynamicConstants.storyParts = new int[] { 2, 2 };
		GameConstants.currentStoryNumber = 1;
		GameConstants.currentPlayingStoryPart = 1;
		BuildStoreWhenLoaded();
	}

	/// <summary>The helpers the first scene holds; a frame runs their Start (ad network started).</summary>
	static void Helpers()
	{
		GameObject helpers = Make("Helpers");
		helpers.AddComponent<RALVENIXAdHelper>();
		helpers.AddComponent<SaveScript>();
		Host.Frame();
	}

	/// <summary>
	/// Builds the screen inactive and assigns every field ChapterEnd reads before activating it.
	/// Unity delays Awake and OnEnable until activation, so they see the wired fields; callers step
	/// a frame afterwards so Start runs.
	/// </summary>
	static ChapterEnd EndScreen()
	{
		GameObject screen = Make("ChapterEnd", null, false);
		ChapterEnd end = screen.AddComponent<ChapterEnd>();
		end.CoinsRewardAmount = Make("Coins", screen).AddComponent<Text>();
		end.VideoRewardAmount = Make("VideoCoins", screen).AddComponent<Text>();
		GameObject yoyo = Make("YoYo", screen);
		yoyo.AddComponent<Image>();
		end.YoYo = yoyo.AddComponent<Button>();
		// Two promos, so ShowYoYo's rotation wraps after the second one.
		end.YoYoImages = new Sprite[] { new Sprite { name = "promo0" }, new Sprite { name = "promo1" } };
		end.YoYoLinks = new string[] { "http://promo0.example", "http://promo1.example" };
		end.earnedCoins = Make("EarnedCoins", screen);
		end.watchVideo = Make("WatchVideo", screen);
		screen.SetActive(true);
		return end;
	}

	[Fact]
	public void ChapterEndPaysItsCoinsOnceClearsTheSaveAndCreditsTheVideo()
	{
		Helpers();
		GameConstants.currentChapterNumber = 15;
		GameConstants.LastSavedScene = "Scene 7";
		ChapterEnd end = EndScreen();
		// This frame runs Start, which pays the chapter's coins and resets the saved scene.
		Host.Frame();

		Assert.Equal("Scene 0", GameConstants.LastSavedScene);
		Assert.Equal("10", end.CoinsRewardAmount.text);
		Assert.Equal("15", end.VideoRewardAmount.text);
		Assert.Equal(10, StoreConstants.totalCoins);
		Assert.Equal(10, StoreConstants.earnedCoins);
		// 30 chapters over 2 parts: chapter 15 completes part 1.
		Assert.True(GameConstants.isStoryPartCompleted);

		// Adds the 15 shown in VideoRewardAmount to the 10 already paid, so 10 + 15 = 25 in both
		// totals, and counts one watched video.
		end.OnWatchVideoMoreCoins();
		Assert.Equal(25, StoreConstants.totalCoins);
		Assert.Equal(25, StoreConstants.earnedCoins);
		Assert.Equal(1, GameConstants.totalVideosWatched);
		FlushAnalytics();
		AssertLogged("Analytics: rewarded_video_watched placement=endscreen_coins, source=ChapterEndScreen");

		// A second visit pays nothing and hides both reward panels.
		Object.Destroy(end.gameObject);
		// Same chapter again, so the total stays at 25.
		end = EndScreen();
		Host.Frame();
		Assert.Equal(25, StoreConstants.totalCoins);
		Assert.False(end.earnedCoins.activeSelf);
		Assert.False(end.watchVideo.activeSelf);
	}

	[Fact]
	public void ChapterEndRoutesRatesRotatesPromosAndOpensTheStore()
	{
		Helpers();
		GameConstants.currentChapterNumber = 3;
		ChapterEnd end = EndScreen();
		Host.Frame();
		Assert.False(GameConstants.isStoryPartCompleted);

		// The second call shows promo1. The third wraps the count stored under yoyodisplayed back
		// to 0.
		end.ShowYoYo();
		end.ShowYoYo();
		Assert.Equal("promo1", end.YoYo.GetComponent<Image>().sprite.name);
		end.ShowYoYo();
		Assert.Equal(0, PlayerPrefs.GetInt("yoyodisplayed"));
		end.OnRateUs();
		Assert.Contains("market://details?id=com.ralnovan.decisions", Application.openedURLs);

		// Two frames give the store time to load before its tabs are checked; it opens on moves.
		end.OnAddMoves();
		Host.Frames(2);
		Assert.True(GameConstants.isStoreLoaded);
		Assert.True(movesTab.activeSelf);
		Assert.False(coinsTab.activeSelf);

		// Continue moves on from chapter 3 to 4, Home from 4 to 5, and Replay keeps 5 but sets
		// isRestart to 1.
		end.Continue();
		Host.Frame();
		Assert.Equal("ChapterStartScreen", SceneManager.GetActiveScene().name);
		Assert.Equal(4, GameConstants.currentChapterNumber);

		EndScreen().Home();
		Host.Frame();
		Assert.Equal("_StoriesSelection", SceneManager.GetActiveScene().name);
		Assert.Equal(5, GameConstants.currentChapterNumber);

		EndScreen().Replay();
		Host.Frame();
		Assert.Equal("ChapterStartScreen", SceneManager.GetActiveScene().name);
		Assert.Equal(1, PlayerPrefs.GetInt("isRestart"));
		Assert.Equal(5, GameConstants.currentChapterNumber);

		// The part's last chapter stays, and Continue goes back to story selection.
		GameConstants.currentChapterNumber = 15;
		// Chapter 15 ends the part, so the number is not advanced.
		EndScreen().Continue();
		Host.Frame();
		Assert.Equal("_StoriesSelection", SceneManager.GetActiveScene().name);
		Assert.Equal(15, GameConstants.currentChapterNumber);
	}

	[Fact]
	public void OutOfCoinsInAStoryCreditsTheVideoAndOpensTheStoreOnCoins()
	{
		Helpers();
		StoreConstants.Rewarded_Coins = 30;
		// Loaded before the popup exists; the analytics checked below then report source Story.
		SceneManager.LoadScene("Story1");
		Host.Frame();
		Text coinValue = Make("CoinValue").AddComponent<Text>();
		GameObject popup = Make("OutOfCoinsPopup", null, false);
		OutOfCoinsPopupScript script = popup.AddComponent<OutOfCoinsPopupScript>();
		popup.SetActive(true);
		// Enabling the popup writes Rewarded_Coins into the CoinValue text.
		Assert.Equal("30", coinValue.text);

		// Credits the full 30 to both the total and the earned coins.
		script.WatchAVideo();
		Assert.Equal(30, StoreConstants.totalCoins);
		Assert.Equal(30, StoreConstants.earnedCoins);

		// Opens the store on the coins tab and records out_of_coins_popup as the source, while the
		// active scene stays Story1.
		script.OpenStore();
		Host.Frames(2);
		Assert.True(GameConstants.isStoreLoaded);
		Assert.Equal("out_of_coins_popup", StoreScript.IAP_Source);
		Assert.True(coinsTab.activeSelf);
		Assert.False(movesTab.activeSelf);
		Assert.Equal("Story1", SceneManager.GetActiveScene().name);

		// Deactivating the popup logs the close action checked below.
		popup.SetActive(false);
		FlushAnalytics();
		AssertLogged("Analytics: rewarded_video_watched placement=coins_ingame, source=Story");
		AssertLogged("type=coins, action=watch_video, story_name=QOH 1, level=1");
		AssertLogged("action=buy");
		AssertLogged("Analytics: open_store_coins source=out_of_coins_popup");
		AssertLogged("Analytics: out_of_coins_moves_popup_action type=coins, action=close");
	}

	[Fact]
	public void OutOfMovesShowsItsAmountBySceneCreditsTheVideoAndOpensTheStoreOnMoves()
	{
		Helpers();
		StoreConstants.Rewarded_Moves = 3;
		SceneManager.LoadScene("Store");
		Host.Frame();
		Text moveValue = Make("MoveValue").AddComponent<Text>();
		Make("OutOfMovesPopup").AddComponent<OutOfMovesPopupScript>();
		// In the Store scene the shown amount is 4, not Rewarded_Moves.
		Assert.Equal("4", moveValue.text);

		SceneManager.LoadScene("ChapterStartScreen");
		Host.Frame();
		moveValue = Make("MoveValue").AddComponent<Text>();
		OutOfMovesPopupScript script = Make("OutOfMovesPopup").AddComponent<OutOfMovesPopupScript>();
		// Outside the Store scene it shows Rewarded_Moves, 3.
		Assert.Equal("3", moveValue.text);

		script.WatchAVideo();
		Assert.Equal(3, StoreConstants.totalMoves);
		script.OpenStore();
		Host.Frames(2);
		Assert.Equal("out_of_moves_popup", StoreScript.IAP_Source);
		Assert.True(movesTab.activeSelf);
		Assert.False(coinsTab.activeSelf);
		FlushAnalytics();
		AssertLogged("Analytics: rewarded_video_watched placement=moves_ingame, source=Story");
		AssertLogged("Analytics: open_store_moves source=out_of_moves_popup");
	}

	[Fact]
	public void StoreVideosPayTheFreePacksAndInterstitialsWaitForTheirTime()
	{
		Helpers();
		// One helper across scenes: a second one destroys itself.
		Make("Helpers2").AddComponent<RALVENIXAdHelper>();
		Host.Frame();
		Assert.Single(Object.FindObjectsOfType<RALVENIXAdHelper>());

		// The coins video pays CoinPack_Free, 20 to both totals. The moves video adds 4 moves, and
		// each counts as a watched video.
		StoreConstants.CoinPack_Free = 20;
		RALVENIXAdHelper.ShowRewardedVideo(GameConstants.RVP_StoreCoins, "Store");
		RALVENIXAdHelper.ShowRewardedVideo(GameConstants.RVP_StoreMoves, "Store");
		Assert.Equal(20, StoreConstants.totalCoins);
		Assert.Equal(20, StoreConstants.earnedCoins);
		Assert.Equal(4, StoreConstants.totalMoves);
		Assert.Equal(2, GameConstants.totalVideosWatched);

		// With the interval at 2, the 15 frames that follow are not enough for an interstitial;
		// after 10 more, one is due.
		GameConstants.InterstitialTimer = 2;
		RALVENIXAdHelper.interstitialTimer = 0f;
		Assert.True(GameConstants.isInterstitialLoaded);
		Host.Frames(15);
		Assert.False(RALVENIXAdHelper.shouldShowInterstitial());
		RALVENIXAdHelper.instance.CheckForInterstitial();
		Assert.DoesNotContain(Host.Log, line => line.Contains("interstitial shown"));

		Host.Frames(10);
		GameConstants.isIAPBought = true;
		// A bought IAP blocks the interstitial even when it is due.
		RALVENIXAdHelper.instance.CheckForInterstitial();
		Assert.DoesNotContain(Host.Log, line => line.Contains("interstitial shown"));

		GameConstants.isIAPBought = false;
		// Showing it sets the timer back to 0, so the next one has to wait a full interval again.
		RALVENIXAdHelper.instance.CheckForInterstitial();
		AssertLogged("IronSource: interstitial shown");
		Assert.Equal(0f, RALVENIXAdHelper.interstitialTimer);
		Assert.False(RALVENIXAdHelper.shouldShowInterstitial());
		// The next one is loaded at once.
		Assert.True(GameConstants.isInterstitialLoaded);
	}
}
