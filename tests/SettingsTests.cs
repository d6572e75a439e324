/*
 * Tests SettingsUIScript on a panel that Panel builds inactive, with fields wired before
 * activation so its startup sees them. Choose ticks a language toggle and calls ChangeLanguage;
 * the popup then waits for ApplyLanguageChange or CancelLanguageChange. The test helpers find
 * children by name, so those names must match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The settings panel (SettingsUIScript): sound, language and links.</summary>
public class SettingsTests : GameTest
{
    readonly Sprite soundOn = new Sprite { name = "soundOn" };
    readonly Sprite soundOff = new Sprite { name = "soundOff" };

    public SettingsTests()
    {
        // Localization tables are loaded and English set, so every test starts from "Chapter 5"
        // style English titles.
        TextLocalization.Init();
        GameConstants.currentLanguage = "English";
    }

    SettingsUIScript Panel()
    {
        GameObject root = Make("Settings", null, false);
        SettingsUIScript settings = root.AddComponent<SettingsUIScript>();
        settings.SoundToggle = Make("SoundToggle", root);
        Make("Sound", settings.SoundToggle).AddComponent<Image>();
        settings.soundOn = soundOn;
        settings.soundOff = soundOff;
        settings.SettingsPopup = Make("SettingsPopup", root);
        settings.LanguagePopup = Make("LanguagePopup", root, false);
        Make("PopupText", settings.LanguagePopup).AddComponent<Text>();
        settings.NoLanguagePopup = Make("NoLanguagePopup", root, false);
        // The toggle index follows this order: 1 is Spanish and 3 is French, as Choose is called
        // below.
        string[] names = { "English", "Spanish", "Portuguese", "French", "Italian" };
        settings.languageToggles = new Toggle[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            GameObject toggle = Make(names[i], root);
            settings.languageToggles[i] = toggle.AddComponent<Toggle>();
            Make("Label", toggle).AddComponent<Text>();
        }
        // Activated last, so OnEnable applies the saved sound choice with the icon and toggles
        // already assigned.
        root.SetActive(true);
        return settings;
    }

    static Text Title(string key)
    {
        GameObject go = Make("Title", null, false);
        Text text = go.AddComponent<Text>();
        go.AddComponent<TextLocalize>().key = key;
        go.SetActive(true);
        return text;
    }

    static string PopupText(SettingsUIScript settings)
    {
        return settings.LanguagePopup.transform.Find("PopupText").GetComponent<Text>().text;
    }

    Sprite SoundIcon(SettingsUIScript settings)
    {
        return settings.SoundToggle.transform.Find("Sound").GetComponent<Image>().sprite;
    }

    void Choose(SettingsUIScript settings, int toggle)
    {
        // isOn is set first, as a player's tap would, before ChangeLanguage reads the toggle's
        // GameObject.
        settings.languageToggles[toggle].isOn = true;
        settings.ChangeLanguage(settings.languageToggles[toggle].gameObject);
    }

    [Fact]
    public void AppliedLanguageShowsTheTitlesAndIsKeptForTheNextStart()
    {
        SceneManager.LoadScene("_StoriesSelection");
        Host.Frame();
        Text title = Title("S1chapter5");
        Assert.Equal("Chapter 5", title.text);
        SettingsUIScript settings = Panel();

        // First run: sound on.
        Assert.Equal("on", PlayerPrefs.GetString("ingamesound"));
        Assert.Equal(1f, AudioListener.volume);
        Assert.Same(soundOn, SoundIcon(settings));
        Assert.True(settings.languageToggles[0].isOn);

        // Choosing Spanish only opens the confirm popup. The language and titles stay English
        // until applied.
        Choose(settings, 1);
        Assert.True(settings.LanguagePopup.activeSelf);
        Assert.False(settings.SettingsPopup.activeSelf);
        Assert.Equal("El cambio de idioma se está aplicando. ¿Estás seguro de que quieres hacerlo?", PopupText(settings));
        Assert.Equal("English", GameConstants.currentLanguage);
        Assert.Equal("Chapter 5", title.text);

        settings.ApplyLanguageChange();
        Assert.Equal("Capítulo 5", title.text);
        Assert.Equal("Spanish", GameConstants.currentLanguage);
        Assert.True(settings.languageToggles[1].isOn);
        Assert.False(settings.LanguagePopup.activeSelf);
        Host.Frame();
        // Unity's == reports a destroyed object as null. The panel is gone after the frame, while
        // the active scene is still _StoriesSelection.
        Assert.True(settings == null);
        Assert.Equal("_StoriesSelection", SceneManager.GetActiveScene().name);

        // Next start on an English device: the preloader keeps the player's choice.
        Host.Reset();
        title = Title("S1chapter5");
        // The title is kept across the scene the preloader loads, so its text can be checked after
        // startup.
        Object.DontDestroyOnLoad(title.gameObject);
        Make("Preloader").AddComponent<PreloaderScript>();
        Host.Frame();
        Assert.Equal("Spanish", GameConstants.currentLanguage);
        Assert.Equal("Capítulo 5", title.text);
    }

    [Fact]
    public void SoundToggleSavesAndSetsVolumeAndIcon()
    {
        SettingsUIScript settings = Panel();
        settings.OnSoundToggle();
        Assert.Equal("off", PlayerPrefs.GetString("ingamesound"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.Same(soundOff, SoundIcon(settings));

        // Reopened, the panel applies the saved choice.
        AudioListener.volume = 1f;
        // Toggling the object off and on reruns OnEnable, which reapplies the saved "off" over the
        // volume set by hand.
        settings.gameObject.SetActive(false);
        settings.gameObject.SetActive(true);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Same(soundOff, SoundIcon(settings));

        settings.OnSoundToggle();
        Assert.Equal("on", PlayerPrefs.GetString("ingamesound"));
        Assert.Equal(1f, AudioListener.volume);
        Assert.Same(soundOn, SoundIcon(settings));
    }

    [Fact]
    public void StoryScenePopupAndCancelRestoresTheLanguage()
    {
        SceneManager.LoadScene("Story1");
        Host.Frame();
        SettingsUIScript settings = Panel();

        Choose(settings, 3);
        // In a story scene the popup shows the restart-chapter message in French rather than the
        // plain confirm text.
        Assert.Equal("GÉNIAL! Nous devons redémarrer le Chapitre afin que votre changement de langue apparaisse dans le jeu!", PopupText(settings));
        Assert.True(settings.isLanguagePopupOn);

        // Cancel reverts the toggles and language and returns to the settings popup.
        settings.CancelLanguageChange();
        Assert.Equal("English", GameConstants.currentLanguage);
        Assert.True(settings.languageToggles[0].isOn);
        Assert.False(settings.languageToggles[3].isOn);
        Assert.False(settings.LanguagePopup.activeSelf);
        Assert.True(settings.SettingsPopup.activeSelf);
        Assert.False(settings.isLanguagePopupOn);

        // Choosing the language in use opens no popup.
        Choose(settings, 0);
        Assert.False(settings.LanguagePopup.activeSelf);
    }

    [Fact]
    public void LinksOpenOnlyOnline()
    {
        SettingsUIScript settings = Panel();
        // Offline, neither link opens.
        Application.internetReachability = NetworkReachability.NotReachable;
        settings.OnPrivacyPolicy();
        settings.OnMoreGames();
        Assert.Empty(Application.openedURLs);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        settings.OnPrivacyPolicy();
        settings.OnMoreGames();
        // Online, the privacy link opens first and the more-games link second.
        Assert.Equal(2, Application.openedURLs.Count);
        Assert.Contains("privacy-policy", Application.openedURLs[0]);
        Assert.Contains("more_games", Application.openedURLs[1]);
    }
}
