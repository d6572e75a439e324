/*
 * Each test exercises one static helper or small component against the shared static game state:
 * scene navigation, coin and move balances with their labels, batched analytics events, chapter
 * music, pointer checks and per-story facts. Scene loads only show after Host.Frame, while label
 * updates and analytics entries are checked right after the call that causes them. Host.Reset
 * zeroes the balances, which is why the coin check after it reads 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Navigation, coins and moves, analytics, music, pointer checks and story facts.</summary>
public class CoreTests : GameTest
{
    [Fact]
    public void StoryAndChapterNavigationLoadTheirScenes()
    {
        OpenStoryNumber nav = Make("Nav").AddComponent<OpenStoryNumber>();
        // OpenChapter writes its "Opening" text to a Text child of the navigator, so the label
        // must exist first.
        Text label = Make("Label", nav.gameObject).AddComponent<Text>();
        nav.OpenStory(2);
        Host.Frame();
        Assert.Equal("ChapterSelection", SceneManager.GetActiveScene().name);
        // The story number is set at once, but the scene changes only on the frame.
        Assert.Equal(2, GameConstants.currentStoryNumber);

        nav = Make("Nav").AddComponent<OpenStoryNumber>();
        label = Make("Label", nav.gameObject).AddComponent<Text>();
        GameConstants.currentChapterNumber = 0;
        nav.OpenChapter();
        // A chapter number of 0 is taken as chapter 1 before the label is written.
        Assert.Equal("Opening\nChapter\n1", label.text);
        Assert.Equal(1, GameConstants.currentChapterNumber);
        Host.Frame();
        // The story scene is named after the story chosen earlier, here 2.
        Assert.Equal("Story2", SceneManager.GetActiveScene().name);

        nav = Make("Nav").AddComponent<OpenStoryNumber>();
        nav.OpenChapterNumber(5);
        nav.EndSceneCollectReward();
        Host.Frame();
        // Collecting the reward moves on from chapter 5 to 6 and returns to chapter selection.
        Assert.Equal(6, GameConstants.currentChapterNumber);
        Assert.Equal("ChapterSelection", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BalancesAreSavedAndLabelsFollowThemWhileEnabled()
    {
        Text coins = Make("Coins").AddComponent<Text>();
        coins.gameObject.AddComponent<UpdateCoins>();
        Text moves = Make("Moves").AddComponent<Text>();
        moves.gameObject.AddComponent<UpdateMoves>();
        Extras extras = Make("Extras").AddComponent<Extras>();
        int finished = 0;
        StoreConstants.OnMovesFinished += () => finished++;

        // Yellow adds coins and Green adds moves, and each enabled label rewrites itself on the
        // change: 100 coins and 10 moves.
        extras.Yellow();
        extras.Green();
        Assert.Equal("100", coins.text);
        Assert.Equal("10", moves.text);
        extras.MinusGreen();
        // Spending the moves fires OnMovesFinished once.
        Assert.Equal(1, finished);

        coins.gameObject.SetActive(false);
        extras.MinusYellow();
        // A disabled label stops following the balance, so it keeps showing 100.
        Assert.Equal("100", coins.text);

        Host.Reset();
        Assert.Equal(0, StoreConstants.totalCoins);
        Assert.Equal(0, StoreConstants.totalMoves);

        Text shown = Make("Shown").AddComponent<Text>();
        shown.gameObject.AddComponent<ShowCoins>();
        Host.Frame();
        // ShowCoins fills its text on a frame rather than on the change.
        Assert.Equal("Coins: " + Coins.totalCoins, shown.text);
    }

    [Fact]
    public void AnalyticsSendsAnEventsParametersTogetherWhenAnotherStarts()
    {
        // The parameters of one event name are gathered over several calls.
        RALVENIXFireBaseHelper.LogFireBaseEvent("start_level", "story_name", "QOH 1");
        RALVENIXFireBaseHelper.LogFireBaseEvent("start_level", "level", 3);
        RALVENIXFireBaseHelper.LogFireBaseEvent("app_open");
        // An event without parameters is sent at once and leaves the pending start_level unsent.
        Assert.Equal(new[] { "Analytics: app_open" }, Host.Log.Where(l => l.StartsWith("Analytics")));
        RALVENIXFireBaseHelper.LogFireBaseEvent("music", "state", 1);
        // Starting another event that has parameters sends start_level with both of its parameters
        // in one entry.
        Assert.Contains("Analytics: start_level story_name=QOH 1, level=3", Host.Log);

        StoreConstants.boughtCoins = 40;
        StoreConstants.earnedCoins = 100;
        // The spend draws from bought coins first: 40 bought and 10 earned, which leaves 0 and 90.
        // The second spend leaves 90 - 50 = 40 earned.
        RALVENIXFireBaseHelper.spendVirtualCurrency(50, "dress");
        Assert.Equal(0, StoreConstants.boughtCoins);
        RALVENIXFireBaseHelper.spendVirtualCurrency(50, "dress");
        Assert.Equal(40, StoreConstants.earnedCoins);
        // The same event twice is sent as two.
        RALVENIXFireBaseHelper.LogFireBaseEvent("music", "state", 0);
        // The spends are named by their source, bought then earned, and each is sent as its own
        // entry once music starts.
        Assert.Contains("Analytics: spend_virtual_currency item_name=dress, coin_source=bought, virtual_currency_name=coin, value=50", Host.Log);
        Assert.Contains("Analytics: spend_virtual_currency item_name=dress, coin_source=earned, virtual_currency_name=coin, value=50", Host.Log);
    }

    InGameMusicManager Music(int clips, int chapter)
    {
        GameConstants.currentChapterNumber = chapter;
        // The object starts inactive, so the clips and chapter are in place before the manager's
        // first frame.
        GameObject go = Make("Music", active: false);
        go.AddComponent<AudioSource>();
        InGameMusicManager music = go.AddComponent<InGameMusicManager>();
        music.audioclips = Enumerable.Range(0, clips).Select(i => new AudioClip { name = "clip" + i }).ToArray();
        go.SetActive(true);
        Host.Frame();
        return music;
    }

    [Fact]
    public void MusicTakesTheSoundSettingAndAClipByChapterThenPlays()
    {
        PlayerPrefs.SetString("ingamesound", "off");
        AudioSource source = Music(2, 7).GetComponent<AudioSource>();
        // A sound setting of "off" gives volume 0, not a stopped source.
        Assert.Equal(0f, source.volume);
        Assert.Equal("clip1", source.clip.name);
        Assert.False(source.isPlaying);
        // Playback starts only after some frames, and five are enough here.
        Host.Frames(5);
        Assert.True(source.isPlaying);

        // As shown, the clip depends on the clip count and the chapter: with 3 clips, chapters 5,
        // 6 and 9 give clips 0, 1 and 2.
        Assert.Equal("clip1", Music(3, 6).GetComponent<AudioSource>().clip.name);
        Assert.Equal("clip2", Music(3, 9).GetComponent<AudioSource>().clip.name);
        Assert.Equal("clip0", Music(3, 5).GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void PointerChecksUseTheRaycastAndTheSelectedObject()
    {
        EventSystem events = Make("EventSystem").AddComponent<EventSystem>();
        Image button = Make("Button").AddComponent<Image>();
        button.transform.position = new Vector3(500, 500, 0);
        Input.mousePosition = new Vector3(520, 480, 0);
        // An offset of 20 units from the image's position counts as a hit, and one of 200 does
        // not.
        Assert.True(InGamePointerHelper.IsPointerOverUIObject());
        Input.mousePosition = new Vector3(700, 480, 0);
        Assert.False(InGamePointerHelper.IsPointerOverUIObject());

        // With nothing selected, no pause item is counted.
        Assert.False(InGamePointerHelper.isPointerOverPauseItems());
        GameObject canvas = Make("Canvas");
        events.SetSelectedGameObject(Make("PauseButton", canvas));
        // The selected object is judged by its name and its parent's name: a pause button under
        // Canvas counts, another button there does not, and an object nested under CanvasOverlay
        // counts.
        Assert.True(InGamePointerHelper.isPointerOverPauseItems());
        events.SetSelectedGameObject(Make("MobileButton", canvas));
        Assert.False(InGamePointerHelper.isPointerOverPauseItems());
        events.SetSelectedGameObject(Make("Choice", Make("Box", Make("CanvasOverlay"))));
        Assert.True(InGamePointerHelper.isPointerOverPauseItems());
    }

    [Fact]
    public void StoryFactsKeysAndPrices()
    {
        GameConstants.currentStoryNumber = 2;
        Assert.Equal("BBC", GameConstants.getStoryName());
        Assert.Equal("Baby Crisis", GameConstants.getFullStoryName());
        Assert.Equal("Queen of Hearts", GameConstants.getFullStoryName(1));
        Assert.Equal(28, GameConstants.totalChaptersInStory());
        GameConstants.currentStoryNumber = 3;
        // A story number past the known stories gives 0 chapters and an empty name.
        Assert.Equal(0, GameConstants.totalChaptersInStory());
        Assert.Equal(string.Empty, GameConstants.getStoryName());

        // Per-story and per-part keys.
        GameConstants.currentStoryNumber = 1;
        GameConstants.currentPlayingStoryPart = 1;
        GameConstants.currentChapterNumber = 7;
        GameConstants.isStoryPartOpened = true;
        GameConstants.currentPlayingStoryPart = 2;
        // Chapter number and opened flag are kept per story part, so switching to part 2 shows its
        // own values while part 1 keeps its own.
        Assert.Equal(1, GameConstants.currentChapterNumber);
        Assert.False(GameConstants.isStoryPartOpened);
        Assert.True(GameConstants.IsStoryPartOpened(1, 1));

        // A story whose price reads 0 is unlocked, and stays so once priced.
        Assert.True(GameConstants.checkIfStoryUnlocked(4));
        PlayerPrefs.SetInt("CoinsForUnlockingStory4", 100);
        // The first check of a story priced at 0 records it as unlocked, so a price set later does
        // not lock it. Story 5, priced before any check, stays locked.
        Assert.True(GameConstants.checkIfStoryUnlocked(4));
        PlayerPrefs.SetInt("CoinsForUnlockingStory5", 100);
        Assert.False(GameConstants.checkIfStoryUnlocked(5));

        // The language setter selects the localization; an unknown name is stored only.
        TextLocalization.Init();
        Text title = Make("Title").AddComponent<Text>();
        title.gameObject.AddComponent<TextLocalize>().key = "S2chapter4";
        GameConstants.currentLanguage = "Portuguese";
        Assert.Equal("Capítulo 4", title.text);
        GameConstants.currentLanguage = "Klingon";
        // An unknown language name is stored, but the localized text stays as it was.
        Assert.Equal("Capítulo 4", title.text);
        Assert.Equal("Klingon", GameConstants.currentLanguage);

        Assert.True(GameConstants.isNetConnected());
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.False(GameConstants.isNetConnected());
        Assert.Contains(Host.Log, l => l.Contains("NO INTERNET CONNECTION"));

        DynamicConstants.DressUnlockValues = new[] { 25, 50 };
        // Dress values are looked up by 1-based level, so 2 reads 50 and 3, past the end, reads 0;
        // DynamicTestValues has its own table.
        Assert.Equal(50, DynamicConstants.GetDressUnlockValue(2));
        Assert.Equal(0, DynamicConstants.GetDressUnlockValue(3));
        Assert.Equal(100, DynamicTestValues.GetDressUnlockValue(2));
    }
}
