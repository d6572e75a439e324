/*
 * Drives the menu scripts across scene loads. StartSession adds the preloader to begin a session,
 * and Load switches scenes and lets one frame pass. Builders make the story selection, pause menu
 * and settings objects that the scenes would hold. The constructor resets shared static flags and
 * registers the base class's Store builder, so OnAddCoins and the back key meet a real store
 * panel. Tests check scene names, popup visibility, static flags, prefs, opened URLs and log
 * lines, and they call FlushAnalytics before checking analytics lines, since a pending event is
 * written only when the next one starts.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Story selection, the pause menu, the back key and the free-moves timer.</summary>
public class MenusTests : GameTest
{
	public MenusTests()
	{
		GameConstants.isStoreLoaded = false;
		GameConstants.isSettingsPopup = false;
		// Unlike the base constructor, the location-permission flag is false here. The store
		// target and purchase source are also cleared, so no store request is left over.
		GameConstants.isShowingLocationPermission = false;
		Pause.isPaused = false;
		DressSelectionIngame.isDressSelectionShowing = false;
		StoreUIScript.showStore = null;
		StoreScript.IAP_Source = null;
		GameConstants.currentStoryNumber = 1;
		GameConstants.currentPlayingStoryPart = 1;
		BuildStoreWhenLoaded();
	}

	static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		// One frame after LoadScene lets the new scene's objects run before the asserts.
		Host.Frame();
	}

	static void Escape()
	{
		// Each press gets one frame before the asserts look at its effect.
		Input.PressKey(KeyCode.Escape);
		Host.Frame();
	}

	/// <summary>A new session, started as the game starts it; loading IntroScreen clears the scene.</summary>
	static void StartSession()
	{
		Make("Preloader").AddComponent<PreloaderScript>();
		Host.Frame();
	}

	static StorySelectionUIScript StorySelection(params Sprite[] banners)
	{
		// UpdatePopup finds the inactive "Popup" child of this object. The story selection root
		// stays inactive while its banner image and sprite list are assigned, then it is
		// activated.
		GameObject updatePopup = Make("UpdatePopup");
		Make("Popup", updatePopup, false);
		GameObject root = Make("StorySelection", null, false);
		StorySelectionUIScript menu = root.AddComponent<StorySelectionUIScript>();
		menu.bannerImage = Make("Banner", root).AddComponent<Image>();
		menu.bannerImages = banners;
		root.SetActive(true);
		return menu;
	}

	static GameObject UpdatePopup()
	{
		return GameObject.Find("UpdatePopup").transform.GetChild(0).gameObject;
	}

	/// <summary>The story scene's pause menu: the first child of Popups.</summary>
	static PauseUIScript PauseMenu()
	{
		// The menu is the first child of Popups and starts inactive; in the pause test, activating
		// it is what pauses the game.
		GameObject popups = Make("Popups");
		GameObject menu = Make("PauseMenu", popups, false);
		PauseUIScript pause = menu.AddComponent<PauseUIScript>();
		pause.StoryName = Make("StoryName", menu).AddComponent<Text>();
		pause.settingsPopup = Make("Settings", popups, false);
		return pause;
	}

	[Fact]
	public void StorySelectionShowsTheUpdateRotatesBannersAndOpensTheStore()
	{
		// With an updated version of 101, the popup shows on the session's first visit, and the
		// asserts expect UpdateCounter100 to reach 1 after that showing.
		DynamicConstants.UpdatedGameVersion = 101;
		StartSession();
		Load("_StoriesSelection");
		Sprite[] banners = { new Sprite { name = "b0" }, new Sprite { name = "b1" }, new Sprite { name = "b2" } };
		StorySelectionUIScript menu = StorySelection(banners);
		Host.Frame();
		Assert.True(UpdatePopup().activeSelf);
		Assert.False(GameConstants.newSessionForUpdate);
		Assert.Equal(1, PlayerPrefs.GetInt("UpdateCounter100"));

		// Each banner is swapped in 4.9 s after its 5 s tick: 1, 2, then back to 0.
		Assert.Same(banners[0], menu.bannerImage.sprite);
		Host.Frames(70);
		Assert.Same(banners[1], menu.bannerImage.sprite);
		Host.Frames(50);
		Assert.Same(banners[2], menu.bannerImage.sprite);
		Host.Frames(50);
		Assert.Same(banners[0], menu.bannerImage.sprite);

		menu.updateLaterHandler();
		Assert.False(UpdatePopup().activeSelf);

		// OnAddMoves only records "moves" as the wanted tab here. OnAddCoins loads Store
		// additively, and the constructor's builder opens the coins tab while story selection
		// stays the active scene.
		menu.OnAddMoves();
		Assert.Equal("moves", StoreUIScript.showStore);
		menu.OnAddCoins();
		Host.Frames(2);
		Assert.True(GameConstants.isStoreLoaded);
		Assert.Equal("home_screen", StoreScript.IAP_Source);
		Assert.True(coinsTab.activeSelf);
		Assert.False(movesTab.activeSelf);
		Assert.Equal("_StoriesSelection", SceneManager.GetActiveScene().name);
		AssertLogged("Scene loaded: Store (additive)");

		menu.OnAlsoPlay2();
		Assert.Contains("https://play.google.com/store/apps/details?id=com.ralnovan.friendsforeverindianstories", Application.openedURLs);
		// Flushed so the last pending event, the promo click, is written before its line is
		// checked.
		FlushAnalytics();
		AssertLogged("Analytics: open_store_moves source=home_screen");
		AssertLogged("Analytics: open_store_coins source=home_screen");
		AssertLogged("Analytics: promo_clicked image_url=https://play.google.com/store/apps/details?id=com.ralnovan.friendsforeverindianstories, slot=2, days_since_install=0, session=1");
	}

	[Fact]
	public void UpdatePopupStopsAfterTwoCountsAndUpdateNowNeedsTheNet()
	{
		DynamicConstants.UpdatedGameVersion = 101;
		Sprite banner = new Sprite { name = "b0" };

		// Shown on the session's first visit only.
		StartSession();
		StorySelectionUIScript menu = StorySelection(banner);
		Host.Frame();
		Assert.True(UpdatePopup().activeSelf);
		// Both objects are destroyed and a frame passes, so the next StorySelection call makes
		// fresh ones for GameObject.Find to return.
		Object.Destroy(GameObject.Find("UpdatePopup"));
		Object.Destroy(menu.gameObject);
		Host.Frame();
		menu = StorySelection(banner);
		Host.Frame();
		Assert.False(UpdatePopup().activeSelf);

		// Counted twice already: shown once more, and the new version is taken as current.
		PlayerPrefs.SetInt("UpdateCounter100", 2);
		StartSession();
		menu = StorySelection(banner);
		Host.Frame();
		Assert.True(UpdatePopup().activeSelf);
		Assert.Equal(101, DynamicConstants.CurrentGameVersion);

		// With no network, update now leaves the popup up and opens nothing. With a network it
		// closes the popup and opens the update address.
		Application.internetReachability = NetworkReachability.NotReachable;
		menu.updateNowHandler();
		Assert.True(UpdatePopup().activeSelf);
		Assert.Empty(Application.openedURLs);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		menu.updateNowHandler();
		Assert.False(UpdatePopup().activeSelf);
		Assert.Contains("https://play.google.com/store/apps/details?id=com.ralnovan.decisions&referrer=utm_source%3Dingame_update", Application.openedURLs);

		// Same version now: a new session shows nothing.
		StartSession();
		StorySelection(banner);
		Host.Frame();
		Assert.False(UpdatePopup().activeSelf);
	}

	[Fact]
	public void PauseMenuPausesAndGoesHomeReplaysOrResumes()
	{
		// The ad helper is present so that Home can show the interstitial that is due.
		Make("Helpers").AddComponent<RALVENIXAdHelper>();
		Load("Story1");
		PauseUIScript pause = PauseMenu();
		pause.gameObject.SetActive(true);
		Assert.True(Pause.isPaused);
		Assert.Equal("Queen of Hearts", pause.StoryName.text);
		pause.Settings();
		Assert.True(pause.settingsPopup.activeSelf);

		// During dress selection the menu closes but the game stays paused.
		DressSelectionIngame.isDressSelectionShowing = true;
		pause.Resume();
		Assert.False(pause.gameObject.activeSelf);
		Assert.True(Pause.isPaused);
		DressSelectionIngame.isDressSelectionShowing = false;
		pause.gameObject.SetActive(true);
		pause.Resume();
		Assert.False(Pause.isPaused);

		// Replay and Home leave a dress selection that was showing, and the pause with it.
		pause.gameObject.SetActive(true);
		DressSelectionIngame.isDressSelectionShowing = true;
		// Replay loads a scene, so after a frame the pause menu is destroyed, as Unity's == null
		// shows, and isRestart is saved as 1.
		pause.Replay();
		Host.Frame();
		Assert.False(Pause.isPaused);
		Assert.False(DressSelectionIngame.isDressSelectionShowing);
		Assert.Equal(1, PlayerPrefs.GetInt("isRestart"));
		Assert.True(pause == null);
		FlushAnalytics();
		AssertLogged("Analytics: replay_level QOH 1=pause");
		AssertLogged("Analytics: start_level story_name=QOH 1, level=1");

		// Home shows the interstitial that is due, then story selection.
		RALVENIXAdHelper.interstitialTimer = GameConstants.InterstitialTimer;
		GameConstants.isInterstitialLoaded = true;
		pause = PauseMenu();
		pause.gameObject.SetActive(true);
		DressSelectionIngame.isDressSelectionShowing = true;
		pause.Home();
		Host.Frame();
		Assert.False(Pause.isPaused);
		Assert.False(DressSelectionIngame.isDressSelectionShowing);
		AssertLogged("IronSource: interstitial shown");
		Assert.Equal("_StoriesSelection", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void BackKeyClosesTheTopmostThingOrGoesBack()
	{
		Make("Helpers").AddComponent<RALVENIXBackButtonHelper>();
		Load("_StoriesSelection");

		// The store, loaded over story selection, closes first.
		GameConstants.isStoreLoaded = true;
		SceneManager.LoadScene("Store", LoadSceneMode.Additive);
		Host.Frames(2);
		Escape();
		Assert.False(GameConstants.isStoreLoaded);
		// Closing the store clears its static instance and removes StorePanel from the scene.
		Assert.Null(StoreUIScript.storeUIScript);
		Assert.Null(GameObject.Find("StorePanel"));

		// Settings: a language popup is cancelled first, then the panel closes.
		GameObject settingsRoot = Make("SettingsPopup", null, false);
		SettingsUIScript settings = settingsRoot.AddComponent<SettingsUIScript>();
		settings.SoundToggle = Make("SoundToggle", settingsRoot);
		Make("Sound", settings.SoundToggle).AddComponent<Image>();
		settings.SettingsPopup = Make("Panel", settingsRoot, false);
		settings.LanguagePopup = Make("LanguagePopup", settingsRoot);
		// Five language toggles, each with a Label Text, plus a SoundToggle with a child "Sound"
		// image, make up the settings objects built here.
		settings.languageToggles = new Toggle[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject toggle = Make("Language" + i, settingsRoot);
			settings.languageToggles[i] = toggle.AddComponent<Toggle>();
			Make("Label", toggle).AddComponent<Text>();
		}
		settingsRoot.SetActive(true);
		settings.isLanguagePopupOn = true;
		Escape();
		Assert.False(settings.isLanguagePopupOn);
		Assert.False(settings.LanguagePopup.activeSelf);
		Assert.True(settings.SettingsPopup.activeSelf);
		Escape();
		Assert.False(settingsRoot.activeSelf);
		Assert.False(GameConstants.isSettingsPopup);

		// Story selection: its popups close first, then back to the intro.
		GameObject permissionsPopup = Make("PermissionsPopup");
		GameObject permissions = Make("Popup", permissionsPopup);
		Make("Permissions").AddComponent<RALVENIXPermissions>().permissionsPopup = permissions;
		GameObject previousStory = Make("Popup", Make("PlayPreviousStoryPopup"));
		// Each press closes one popup: the previous-story popup first, then the permissions popup,
		// and only a third press leaves the scene.
		Escape();
		Assert.False(previousStory.activeSelf);
		Assert.True(permissions.activeSelf);
		Escape();
		Assert.False(permissions.activeSelf);
		Assert.Equal("_StoriesSelection", SceneManager.GetActiveScene().name);
		Escape();
		Assert.Equal("IntroScreen", SceneManager.GetActiveScene().name);
		// Going back to the intro accepts nothing of its own.
		FlushAnalytics();
		Assert.Contains("Analytics: gdpr_popup accept=tap", Host.Log);
		// Assert.Single requires the consent line to be written exactly once on the way back to
		// the intro.
		Assert.Single(Host.Log, line => line == "IronSource: consent True");

		// In a story the pause menu opens, then closes and unpauses.
		Load("Story1");
		PauseUIScript pause = PauseMenu();
		Escape();
		Assert.True(pause.gameObject.activeSelf);
		Assert.True(Pause.isPaused);
		Escape();
		Assert.False(pause.gameObject.activeSelf);
		Assert.False(Pause.isPaused);

		// From ChapterStartScreen the back key goes to story selection; the test ends by requiring
		// that no errors were logged in the whole run.
		Load("ChapterStartScreen");
		Escape();
		Assert.Equal("_StoriesSelection", SceneManager.GetActiveScene().name);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FreeMovesTimerCountsDownAndAwardsMovesAfterARestart()
	{
		// Handlers of timers from earlier tests would start the countdown first.
		typeof(StoreConstants).GetField("OnMovesFinished", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		// With one move left, the display starts with its timer text hidden.
		StoreConstants.totalMoves = 1;
		Make("Helpers").AddComponent<MovesTimer>();
		GameObject display = Make("TimerDisplay", null, false);
		MovesTimerDisplay timerDisplay = display.AddComponent<MovesTimerDisplay>();
		timerDisplay.messagetext = Make("Message", display).AddComponent<Text>();
		timerDisplay.timertext = Make("Timer", display).AddComponent<Text>();
		display.SetActive(true);
		Host.Frame();
		Assert.False(timerDisplay.timertext.gameObject.activeSelf);

		// Dropping to zero moves starts the timer at once: the flag turns true and a notification
		// is scheduled 3600 s out, one hour.
		StoreConstants.totalMoves = 0;
		Assert.True(GameConstants.movesTimerStart);
		AssertLogged("Notification in 3600 s: Decisions " + DynamicConstants.timerText);
		Host.Frame();
		Assert.True(timerDisplay.messagetext.gameObject.activeSelf);
		// A second at most has gone by.
		Assert.Contains(timerDisplay.timertext.text, new[] { "01: 00: 00", "00: 59: 59" });
		Assert.Equal(0, StoreConstants.totalMoves);

		// A start freeMovesTime (1) hours back, read again after a restart, pays the award.
		DateTime start = DateTime.Now.AddHours(-1).AddSeconds(-1);
		// The start is stored field by field in prefs and saved before Host.Reset, so the new
		// MovesTimer reads it as after a restart.
		PlayerPrefs.SetInt("CurrentHour", start.Hour);
		PlayerPrefs.SetInt("CurrentMinute", start.Minute);
		PlayerPrefs.SetInt("CurrentSeconds", start.Second);
		PlayerPrefs.SetInt("CurrentDay", start.Day);
		PlayerPrefs.SetInt("CurrentMonth", start.Month);
		PlayerPrefs.SetInt("CurrentYear", start.Year);
		PlayerPrefs.Save();
		Host.Reset();
		// Cleared again, as at the start of the test, before the new MovesTimer is added.
		typeof(StoreConstants).GetField("OnMovesFinished", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Make("Helpers").AddComponent<MovesTimer>();
		Host.Frame();
		// The award is paid once and the timer flag is cleared.
		Assert.Equal(DynamicConstants.timerMovesAward, StoreConstants.totalMoves);
		Assert.False(GameConstants.movesTimerStart);
	}
}
