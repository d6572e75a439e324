/*
 * Drives the settings popup: a sound switch saved in PlayerPrefs, five language toggles with a
 * confirmation popup, and links that open only when online. OnEnable logs an event, raises the
 * global settings flag and syncs the sound and language UI from stored state. A language change
 * goes through ChangeLanguage, which highlights the choice and keeps it pending. ShowPopup then
 * swaps in the confirmation panel if the choice differs from the current language.
 * ApplyLanguageChange commits the choice and reloads the active scene, while CancelLanguageChange
 * restores the current selection.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;
using System;
using Soomla.Store;

public class SettingsUIScript : MonoBehaviour
{
    /// <summary>
    /// True only while the language confirmation panel is up. ShowPopup sets it, and OnEnable,
    /// ApplyLanguageChange and CancelLanguageChange clear it.
    /// </summary>
    public bool isLanguagePopupOn;

    /// <summary>
    /// Needs a child named "Sound" with an Image, or the sound methods throw.
    /// </summary>
    public GameObject SoundToggle;

    public Sprite soundOn;
    public Sprite soundOff;

    public GameObject SettingsPopup;

    public GameObject LanguagePopup;
    public GameObject NoLanguagePopup;

    /// <summary>
    /// Index order is fixed: 0 English, 1 Spanish, 2 Portuguese, 3 French, 4 Italian. At least five
    /// entries are required.
    /// </summary>
    public Toggle[] languageToggles;
    /// <summary>
    /// Pending language choice. It stays null until ChangeLanguage or CancelLanguageChange sets it.
    /// </summary>
    private string tempSelectedLanguage;

    private void OnEnable()
    {
        RALVENIXFireBaseHelper.LogFireBaseEvent("open_setting");
        // Cleared again in OnDisable, so it tracks whether this popup is active.
        GameConstants.isSettingsPopup = true;
        isLanguagePopupOn = false;

        Debug.Log("isLanguagePopupOn " + isLanguagePopupOn);


        SetSound();
        SetLanguage();
    }

    private void OnDisable()
    {
        GameConstants.isSettingsPopup = false;
    }

    /// <summary>
    /// Applies the stored sound state to the icon and the global volume without changing it, except
    /// when no value has been stored yet.
    /// </summary>
    public void SetSound()
    {
        if (PlayerPrefs.HasKey("ingamesound"))
        {
            // Any stored value other than "on" counts as off.
            if (PlayerPrefs.GetString("ingamesound") == "on")
            {
                Image soundImage = SoundToggle.transform.Find("Sound").GetComponent<Image>();
                soundImage.sprite = soundOn;
                AudioListener.volume = 1f;
            }
            else
            {
                Image soundImage = SoundToggle.transform.Find("Sound").GetComponent<Image>();
                soundImage.sprite = soundOff;
                AudioListener.volume = 0f;
            }
        }

        else
        {
            // First run: storing "off" and then toggling flips it to "on". A fresh install
            // therefore starts with sound on and logs a music event with state 1.
            PlayerPrefs.SetString("ingamesound", "off");
            OnSoundToggle();
        }
    }

    /// <summary>
    /// Flips the stored state, then updates the volume and icon to match and logs the new state as
    /// 0 or 1.
    /// </summary>
    public void OnSoundToggle()
    {
        if (PlayerPrefs.HasKey("ingamesound"))
        {
            if (PlayerPrefs.GetString("ingamesound") == "on")
            {
                Image soundImage = SoundToggle.transform.Find("Sound").GetComponent<Image>();
                PlayerPrefs.SetString("ingamesound", "off");
                AudioListener.volume = 0f;
                soundImage.sprite = soundOff;
                RALVENIXFireBaseHelper.LogFireBaseEvent("music", "state", 0);
            }
            else
            {
                Image soundImage = SoundToggle.transform.Find("Sound").GetComponent<Image>();
                PlayerPrefs.SetString("ingamesound", "on");
                AudioListener.volume = 1f;
                soundImage.sprite = soundOn;
                RALVENIXFireBaseHelper.LogFireBaseEvent("music", "state", 1);
            }
        }

        else
        {
            // With the key missing, this stores "on" and recurses. The recursive call now finds
            // the key and flips it to "off", so the recursion is only one level deep.
            PlayerPrefs.SetString("ingamesound", "on");
            OnSoundToggle();
        }
    }

    public void OnShowAchievements()
    {
        Debug.Log("INSIDE ACHIEVEMENTS");

        if (GameConstants.isNetConnected())
        {
        }
    }

    public void OnPrivacyPolicy()
    {
        // When offline, nothing happens and no message is shown.
        if (GameConstants.isNetConnected())
        {

            Application.OpenURL("http://www.ralnovan.com/corporate/privacy-policy-mobile.asp");
        }
    }

    public void OnMoreGames()
    {
        RALVENIXFireBaseHelper.LogFireBaseEvent("more_games", "on", "tapped");
        // The tap is logged before the connectivity check, so offline taps are counted too.
        if (GameConstants.isNetConnected())
        {
            Application.OpenURL("http://www.ralnovan.com/?utm_source=game&utm_medium=decisions_android&utm_campaign=android_more_games");
        }
    }

    public void SetLanguage()
    {
        // Clears every toggle before turning exactly one back on.
        foreach (Toggle tog in languageToggles)
        {
            tog.isOn = false;
        }

        // English and any unrecognised language fall through to index 0. The selected label gets
        // the highlight color (178, 0, 119).
        if (GameConstants.currentLanguage == "Spanish")
        {
            languageToggles[1].isOn = true;
            languageToggles[1].GetComponentInChildren<Text>().color = new Color32(178, 0, 119, 255);
        }
        else if (GameConstants.currentLanguage == "Portuguese")
        {
            languageToggles[2].isOn = true;
            languageToggles[2].GetComponentInChildren<Text>().color = new Color32(178, 0, 119, 255);
        }
        else if (GameConstants.currentLanguage == "French")
        {
            languageToggles[3].isOn = true;
            languageToggles[3].GetComponentInChildren<Text>().color = new Color32(178, 0, 119, 255);
        }
        else if (GameConstants.currentLanguage == "Italian")
        {
            languageToggles[4].isOn = true;
            languageToggles[4].GetComponentInChildren<Text>().color = new Color32(178, 0, 119, 255);
        }
        else
        {
            languageToggles[0].isOn = true;
            languageToggles[0].GetComponentInChildren<Text>().color = new Color32(178, 0, 119, 255);
        }
    }

    public void ChangeLanguage(GameObject changeToLanguage)
    {
        // Only reacts to a toggle turning on, so switching within a group acts once, for the newly
        // chosen toggle.
        if (changeToLanguage.GetComponent<Toggle>().isOn)
        {
            // Matches on the GameObject's name, which must equal the language string exactly. Any
            // other name is treated as English.
            switch (changeToLanguage.name)
            {
                case "English":
                    languageToggles[0].GetComponentInChildren<Text>().color = new Color32(178, 0, 119, 255);
                    tempSelectedLanguage = "English";
                    languageToggles[1].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[2].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[3].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[4].GetComponentInChildren<Text>().color = Color.black;
                    break;
                case "Spanish":
                    languageToggles[1].GetComponentInChildren<Text>().color = new Color32(178, 0, 119, 255);
                    tempSelectedLanguage = "Spanish";
                    languageToggles[0].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[2].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[3].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[4].GetComponentInChildren<Text>().color = Color.black;
                    break;
                case "Portuguese":
                    languageToggles[2].GetComponentInChildren<Text>().color = new Color32(178, 0, 119, 255);
                    tempSelectedLanguage = "Portuguese";
                    languageToggles[0].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[1].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[3].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[4].GetComponentInChildren<Text>().color = Color.black;
                    break;
                case "French":
                    languageToggles[3].GetComponentInChildren<Text>().color = new Color32(178, 0, 119, 255);
                    tempSelectedLanguage = "French";
                    languageToggles[0].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[1].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[2].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[4].GetComponentInChildren<Text>().color = Color.black;
                    break;
                case "Italian":
                    languageToggles[4].GetComponentInChildren<Text>().color = new Color32(178, 0, 119, 255);
                    tempSelectedLanguage = "Italian";
                    languageToggles[0].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[1].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[2].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[3].GetComponentInChildren<Text>().color = Color.black;
                    break;
                default:
                    languageToggles[0].GetComponentInChildren<Text>().color = new Color32(178, 0, 119, 255);
                    tempSelectedLanguage = "English";
                    languageToggles[1].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[2].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[3].GetComponentInChildren<Text>().color = Color.black;
                    languageToggles[4].GetComponentInChildren<Text>().color = Color.black;
                    break;
            }

            // The popup appears only if the pending choice differs from the current language.
            ShowPopup();
        }
    }

    public void ShowPopup()
    {
        // Picking the language already in use does nothing, for example choosing English while
        // English is current.
        if(tempSelectedLanguage != GameConstants.currentLanguage)
        {
            isLanguagePopupOn = true;
            Debug.Log("isLanguagePopupOn " + isLanguagePopupOn);
            SettingsPopup.SetActive(false);
            LanguagePopup.SetActive(true);
            Text popupText = LanguagePopup.transform.Find("PopupText").GetComponent<Text>();

            string sceneN = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

            // Case-insensitive check, so a scene named "Story_Ch2" gets the restart-chapter
            // message. Every other scene gets a plain confirmation. Both are written in the newly
            // chosen language.
            if (sceneN.ToLower().Contains("story"))
            {
                switch (tempSelectedLanguage)
                {
                    case "French":
                        popupText.text = "GÉNIAL! Nous devons redémarrer le Chapitre afin que votre changement de langue apparaisse dans le jeu!";
                        break;
                    case "Italian":
                        popupText.text = "GRANDE! Dobbiamo riavviare il capitolo in modo che il tuo cambiamento di lingua appare nel gioco!";
                        break;
                    case "Spanish":
                        popupText.text = "¡ESTUPENDO! Necesitamos reiniciar el Capítulo para que su cambio de idioma aparezca en el juego!";
                        break;
                    case "Portuguese":
                        popupText.text = "ÓTIMO! Precisamos reiniciar o Capítulo para que a sua mudança de idioma apareça no jogo!";
                        break;
                    default:
                        popupText.text = "GREAT! We need to restart the Chapter so that your language change appears in the game!";
                        break;
                }
            }

            else
            {
                switch (tempSelectedLanguage)
                {
                    case "French":
                        popupText.text = "Le changement de langue est en cours d'application. Voulez vous procéder ?";
                        break;
                    case "Italian":
                        popupText.text = " Il cambio della lingua è stato applicato. Sei sicuro di voler continuare?";
                        break;
                    case "Spanish":
                        popupText.text = "El cambio de idioma se está aplicando. ¿Estás seguro de que quieres hacerlo?";
                        break;
                    case "Portuguese":
                        popupText.text = " A mudança de idioma está sendo aplicada. Gostaria de continuar com a mudança?";
                        break;
                    default:
                        popupText.text = "The language change is being applied. Do you want to go ahead with it?";
                        break;
                }
            }
        }
    }

    public void ApplyLanguageChange()
    {
        // Commits the pending choice. The override flag marks the language as set by the player.
        GameConstants.currentLanguage = tempSelectedLanguage;
        GameConstants.hasOverriddenLanguage = true;
        LanguagePopup.SetActive(false);
        SettingsPopup.SetActive(true);
        // Refreshes the toggles to the committed language before the scene reload.
        SetLanguage();
        LanguagePopup.SetActive(false);
        isLanguagePopupOn = false;

        Debug.Log("isLanguagePopupOn " + isLanguagePopupOn);


        RALVENIXFireBaseHelper.LogFireBaseEvent("language", "change_language", GameConstants.currentLanguage);

        // Reloads the active scene by name so that its text is rebuilt in the new language.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void CancelLanguageChange()
    {
        isLanguagePopupOn = false;

        Debug.Log("isLanguagePopupOn " + isLanguagePopupOn);

        // Resets the pending choice so SetLanguage and any later ShowPopup compare against the
        // current language.
        tempSelectedLanguage = GameConstants.currentLanguage;
        SetLanguage();
        LanguagePopup.SetActive(false);
        SettingsPopup.SetActive(true);
    }
}
