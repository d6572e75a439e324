/*
 * Tests startup. PreloaderScript picks the language, counts sessions and install days and opens
 * IntroScreen. DynamicRALVENIXValues applies defaults offline or the served config online, and
 * Reload loads Test1. Some checks span Host.Reset, relying on saved preferences and static values
 * carrying over.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Startup, remote config and the first-launch grant, and reload.</summary>
public class StartupTests : GameTest
{
    /// <summary>
    /// Returns the first analytics log line starting with the given text, or null if none does.
    /// </summary>
    static string Analytics(string line) => Host.Log.FirstOrDefault(l => l.StartsWith("Analytics: " + line));

    [Fact]
    public void StartupSelectsDeviceLanguageCountsSessionAndOpensIntro()
    {
        // French is supported, so it becomes the language and titles localize at once.
        Application.systemLanguage = SystemLanguage.French;
        Text title = Make("Title").AddComponent<Text>();
        title.gameObject.AddComponent<TextLocalize>().key = "S1chapter1";
        Make("Preloader").AddComponent<PreloaderScript>();
        Host.Frame();

        Assert.Equal("French", GameConstants.currentLanguage);
        Assert.Equal("Chapitre 1", title.text);
        Assert.Equal(1, GameConstants.sessionCount);
        // Only the day of the month is stored under installDate; the month and year have their own
        // keys.
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("installDate"));
        Assert.Equal(0, GameConstants.daysSinceInstall);
        Assert.True(GameConstants.newSession && GameConstants.newSessionForAd);
        Assert.NotNull(Analytics("app_open"));
        Assert.NotNull(Analytics("language default_language=French"));
        Assert.NotNull(Analytics("session_count count=1"));
        Assert.Equal("IntroScreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StartupKeepsAChosenLanguageFallsBackToEnglishAndCountsDays()
    {
        // An install dated three days back gives daysSinceInstall 3. German is not offered, so
        // English is used.
        DateTime installed = DateTime.Now.Date.AddDays(-3);
        PlayerPrefs.SetInt("firstInstall", 1);
        PlayerPrefs.SetInt("installDate", installed.Day);
        PlayerPrefs.SetInt("installMonth", installed.Month);
        PlayerPrefs.SetInt("installYear", installed.Year);
        Application.systemLanguage = SystemLanguage.German;
        Make("Preloader").AddComponent<PreloaderScript>();
        Host.Frame();
        Assert.Equal("English", GameConstants.currentLanguage);
        Assert.Equal(3, GameConstants.daysSinceInstall);

        Host.Reset();
        GameConstants.currentLanguage = "Italian";
        // With the override set, the chosen Italian wins over the Spanish device language.
        // sessionCount reaches 2 because the first start's count carries over.
        GameConstants.hasOverriddenLanguage = true;
        Application.systemLanguage = SystemLanguage.Spanish;
        Make("Preloader").AddComponent<PreloaderScript>();
        Host.Frame();
        Assert.Equal("Italian", GameConstants.currentLanguage);
        Assert.Equal(2, GameConstants.sessionCount);
    }

    static void StartValues()
    {
        // Cleared so bUrlLoad and the textures reflect only this start's load; ten frames let it
        // finish.
        DynamicRALVENIXValues.bUrlLoad = false;
        DynamicRALVENIXValues.promoTex1 = DynamicRALVENIXValues.promoTex2 = null;
        Make("Values").AddComponent<DynamicRALVENIXValues>();
        Host.Frames(10);
    }

    [Fact]
    public void OfflineStartGivesDefaultsAndGrantsOnce()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        StartValues();
        Assert.Equal(new[] { 30, 28 }, DynamicConstants.storyChapters);
        Assert.Equal(50, StoreConstants.totalCoins);
        Assert.Equal(50, StoreConstants.earnedCoins);
        Assert.Equal(10, StoreConstants.totalMoves);
        Assert.False(DynamicRALVENIXValues.bUrlLoad);

        // A second start neither grants again nor tops up balances that ran out.
        StoreConstants.totalCoins = 0;
        Host.Reset();
        Application.internetReachability = NetworkReachability.NotReachable;
        StartValues();
        Assert.Equal(0, StoreConstants.totalCoins);
    }

    [Fact]
    public void OnlineStartStoresTheConfigFetchesPromosAndKeepsOneInstance()
    {
        // The moves balance is preset to 3 and stays 3 after the online start, while coins end at
        // 100.
        StoreConstants.totalMoves = 3;
        using (GameServer server = new GameServer(Path.Combine(RepoRoot(), "examples", "Start", "server")))
        {
            StartValues();
            // A second instance is added; only one remains by the end.
            Make("Values again").AddComponent<DynamicRALVENIXValues>();
            Host.Frames(3);
        }
        Assert.True(DynamicConstants.onlineValuesFetched);
        Assert.Equal(new[] { 24, 20 }, DynamicConstants.storyChapters);
        Assert.Equal(45, GameConstants.InterstitialTimer);
        Assert.Equal(new[] { 30, 60 }, DynamicConstants.DressUnlockValues);
        Assert.Equal(100, StoreConstants.totalCoins);
        Assert.Equal(3, StoreConstants.totalMoves);
        Assert.True(DynamicRALVENIXValues.bUrlLoad);
        Assert.NotNull(DynamicRALVENIXValues.promoTex1);
        Assert.NotNull(DynamicRALVENIXValues.promoTex2);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<DynamicRALVENIXValues>());
    }

    [Fact]
    public void ReloadLoadsTest1()
    {
        Make("Reload").AddComponent<Reload>();
        Host.Frame();
        Assert.Equal("Test1", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Walks up from the test binary's folder until one holding Game.csproj is found, so example
    /// data is located relative to the repository.
    /// </summary>
    internal static string RepoRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.csproj")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir;
    }
}
