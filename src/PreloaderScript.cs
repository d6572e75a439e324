/*
 * Runs once at startup to pick the text language, mark a new session, and count sessions and days
 * since install, then loads the intro screen. The language comes from the system unless
 * GameConstants.hasOverriddenLanguage is set. The install date is stored in PlayerPrefs on the
 * first run only.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreloaderScript : MonoBehaviour
{
    void Start()
    {
        // Localization is initialised before any language is selected.
        TextLocalization.Init();
        if (!GameConstants.hasOverriddenLanguage)
        {
            GameConstants.currentLanguage = Application.systemLanguage.ToString();
        }
        // System language names map to codes, so French becomes FR. Any other name, such as
        // German, is replaced with English and EN.
        if (GameConstants.currentLanguage == "French")
        {
            TextLocalization.SelectLanguage("FR");
        }

        else if (GameConstants.currentLanguage == "Italian")
        {
            TextLocalization.SelectLanguage("IT");
        }
        else if (GameConstants.currentLanguage == "Spanish")
        {
            TextLocalization.SelectLanguage("ES");
        }
        else if (GameConstants.currentLanguage == "Portuguese")
        {
            TextLocalization.SelectLanguage("PT");
        }
        else
        {
            GameConstants.currentLanguage = "English";
            TextLocalization.SelectLanguage("EN");
        }
        RALVENIXFireBaseHelper.LogFireBaseEvent("language", "default_language", GameConstants.currentLanguage);

        // Each launch raises all three new-session flags.
        GameConstants.newSessionForAd = true;
        GameConstants.newSession = true;
        GameConstants.newSessionForUpdate = true;
        RALVENIXFireBaseHelper.LogFireBaseEvent("app_open");
        GameConstants.sessionCount++;

        RALVENIXFireBaseHelper.LogFireBaseEvent("session_count", "count", GameConstants.sessionCount);

        DateTime date;
        int installDay; int installMonth;int installYear;
        // The firstInstall key guards the install date, so it is written once and kept across
        // later launches.
        if (!PlayerPrefs.HasKey("firstInstall"))
        {
            PlayerPrefs.SetInt("firstInstall", 1);
            date= DateTime.Now;
            installDay = DateTime.Now.Day;
            installMonth = DateTime.Now.Month;
            installYear = DateTime.Now.Year;
            PlayerPrefs.SetInt("installDate",installDay);
            PlayerPrefs.SetInt("installMonth",installMonth);
            PlayerPrefs.SetInt("installYear",installYear);

            RALVENIXFireBaseHelper.LogFireBaseEvent("install_day", "day_count", date.ToShortDateString());
           

           
        }
        int savedDay = PlayerPrefs.GetInt("installDate");
        int savedMonth= PlayerPrefs.GetInt("installMonth");
        int savedYear = PlayerPrefs.GetInt("installYear");

        DateTime installDatefull = new DateTime(savedYear,savedMonth,savedDay);
       
        // Counts whole days since midnight of the install day, so an install on the 10th gives 2
        // at 09:00 on the 12th.
        int days = (DateTime.Now - installDatefull).Days;

        GameConstants.daysSinceInstall = days;
        Debug.Log("INSTALL DAY COUNT " + days);
        RALVENIXFireBaseHelper.LogFireBaseEvent("install_day_count", "count", days);
      
        SceneManager.LoadScene("IntroScreen");

    }
   
    
}
