/*
 * Each test sets the static story, part, chapter and balance values, builds a ChapterPlay screen
 * with Screen(), and runs one frame so the screen fills its name, progress and image. It then
 * calls Play, Back or PlayChapter and checks moves, PlayerPrefs flags, popups and the loaded
 * scene. All of this state is static and shared, so the constructor's values are the baseline that
 * each test edits before it calls Screen(). The screen must be built and framed before it is
 * played, because its labels are only filled on that first frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The chapter start screen (ChapterPlay) of story 1, 30 chapters in 2 parts.</summary>
public class ChapterPlayTests : GameTest
{
    /// <summary>
    /// The splash list is indexed by part, so part1 is expected for part 1 and part2 for part 2.
    /// </summary>
    readonly Sprite part1 = new Sprite { name = "S1part1" };
    readonly Sprite part2 = new Sprite { name = "S1part2" };

    public ChapterPlayTests()
    {
        // Both arrays are indexed by story number minus one. Story 1 therefore has 2 parts over 30
        // chapters, which is 15 chapters a part.
        DynamicConstants.storyParts = new[] { 2, 1 };
        DynamicConstants.storyChapters = new[] { 30, 28 };
        GameConstants.currentStoryNumber = 1;
        GameConstants.currentPlayingStoryPart = 2;
        GameConstants.currentChapterNumber = 3;
        // Localization must be ready before any screen is built, or the Spanish and English texts
        // could not be checked.
        TextLocalization.Init();
    }

    ChapterPlay Screen()
    {
        // The root stays inactive while its fields are assigned, so nothing that runs on
        // activation finds them unset.
        GameObject root = Make("ChapterPlay", null, false);
        ChapterPlay play = root.AddComponent<ChapterPlay>();
        play.chapterName = Make("ChapterName", root).AddComponent<Text>();
        play.chapterName.gameObject.AddComponent<TextLocalize>();
        play.chapterProgress = Make("ChapterProgress", root).AddComponent<Text>();
        play.chapterImage = Make("ChapterImage", root).AddComponent<Image>();
        // There is one list, for story 1, and it holds one sprite for each part.
        play.chapterImageSplash = new[] { new ChapterImagesList { chapterImages = new[] { part1, part2 } } };
        play.movesForPlay = Make("MovesForPlay", root);
        play.outOfMoves = Make("OutOfMoves", root, false);
        play.offlinePopup = Make("OfflinePopup", root, false);
        play.LoadingScreen = Make("LoadingScreen", root, false);
        root.SetActive(true);
        return play;
    }

    [Fact]
    public void StartShowsTheChapterAndPlaySpendsOneMove()
    {
        // The language is set before the screen is built, so the first frame already writes
        // Spanish text.
        GameConstants.currentLanguage = "Spanish";
        StoreConstants.totalMoves = 1;
        ChapterPlay play = Screen();
        Host.Frame();

        // Part 2, chapter 3 is story chapter (2 - 1) * 15 + 3 = 18, so that is the name key, while
        // the progress label counts within the part: 3 of 15.
        Assert.Equal("S1chapter18", play.chapterName.GetComponent<TextLocalize>().key);
        Assert.Equal("Capítulo 18", play.chapterName.text);
        Assert.Equal("Capítulo 3 de 15", play.chapterProgress.text);
        Assert.Same(part2, play.chapterImage.sprite);
        Assert.True(play.movesForPlay.activeSelf);

        // The first play of a chapter spends a move (1 to 0) and marks it collected under a story,
        // part and chapter key.
        play.Play();
        Assert.Equal(0, StoreConstants.totalMoves);
        Assert.Equal(1, PlayerPrefs.GetInt("S1P2C3collected"));
        Assert.True(play.LoadingScreen.activeSelf);

        // A paid chapter replays free and hides its move cost.
        play.Back();
        Host.Frame();
        Assert.Equal("_StoriesSelection", SceneManager.GetActiveScene().name);
        // A fresh screen reads the collected flag on its first frame, so it hides the move cost
        // and plays without a move even at zero.
        play = Screen();
        Host.Frame();
        Assert.False(play.movesForPlay.activeSelf);
        play.Play();
        Assert.True(play.LoadingScreen.activeSelf);
        Assert.False(play.outOfMoves.activeSelf);
        Assert.Equal(0, StoreConstants.totalMoves);
    }

    [Fact]
    public void NewChapterWithoutMovesShowsTheOutOfMovesPopup()
    {
        GameConstants.currentLanguage = "English";
        StoreConstants.totalMoves = 0;
        ChapterPlay play = Screen();
        Host.Frame();
        Assert.Equal("Chapter 3 of 15", play.chapterProgress.text);

        play.Play();
        Assert.True(play.outOfMoves.activeSelf);
        Assert.False(play.LoadingScreen.activeSelf);
        Assert.False(PlayerPrefs.HasKey("S1P2C3collected"));
    }

    [Fact]
    public void SingleStoryPartLeavesProgressAndUsesTheFirstSplash()
    {
        // With a single part, the progress label is left as it was and the first splash sprite is
        // used. Chapter 3 stays chapter 3.
        DynamicConstants.storyParts = new[] { 1, 1 };
        GameConstants.currentPlayingStoryPart = 1;
        GameConstants.currentChapterNumber = 3;
        ChapterPlay play = Screen();
        play.chapterProgress.text = "-";
        Host.Frame();

        Assert.Equal("-", play.chapterProgress.text);
        Assert.Same(part1, play.chapterImage.sprite);
        Assert.Equal("S1chapter3", play.chapterName.GetComponent<TextLocalize>().key);
    }

    [Fact]
    public void OfflinePlaysPassUpToTheAllowanceThenShowThePopup()
    {
        StoreConstants.totalMoves = 5;
        ChapterPlay play = Screen();
        Host.Frame();
        // Going offline only after the first frame keeps the screen's setup online.
        Application.internetReachability = NetworkReachability.NotReachable;

        for (int i = 0; i < DynamicConstants.offlinePlaysAllowed; i++)
        {
            play.Play();
            Assert.False(play.offlinePopup.activeSelf);
        }
        // Only the first play spends a move, 5 to 4; the later plays repeat a collected chapter.
        Assert.Equal(4, StoreConstants.totalMoves);
        // The loading screen is cleared here so that the next assertion shows the refused play did
        // not turn it on.
        play.LoadingScreen.SetActive(false);

        play.Play();
        Assert.True(play.offlinePopup.activeSelf);
        Assert.False(play.LoadingScreen.activeSelf);
        Assert.True(GameConstants.turnedOnInternet);

        // Back online the chapter plays, without resetting the offline count.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        play.Play();
        Assert.True(play.LoadingScreen.activeSelf);
        Assert.False(GameConstants.turnedOnInternet);
        // The online play clears the turned-on-internet flag but leaves the offline count as it
        // was.
        Assert.Equal(4, GameConstants.offlinePlays);
    }

    [Fact]
    public void PlayChapterTakesTheChapterAcrossTheStory()
    {
        GameConstants.currentPlayingStoryPart = 1;
        GameConstants.isUnlockedBuild = false;
        ChapterPlay play = Screen();
        Host.Frame();

        // Chapter 18 is past part 1's 15 chapters, so it becomes part 2, chapter 3. The call also
        // sets the unlocked-build flag, and the next frame loads the story's scene.
        play.PlayChapter(18);
        Assert.Equal(2, GameConstants.currentPlayingStoryPart);
        Assert.Equal(3, GameConstants.currentChapterNumber);
        Assert.True(GameConstants.isUnlockedBuild);
        Host.Frame();
        Assert.Equal("Story1", SceneManager.GetActiveScene().name);

        // At or below a part's length it is the first part's chapter, even after part 2.
        play = Screen();
        // 5 is at most 15, so it maps to part 1 even though the current part is 2.
        play.PlayChapter(5);
        Assert.Equal(1, GameConstants.currentPlayingStoryPart);
        Assert.Equal(5, GameConstants.currentChapterNumber);
    }
}
