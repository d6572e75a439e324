/*
 * Runs a timer of freeMovesTime hours that is started by StoreConstants.OnMovesFinished and awards
 * moves when it ends. StartMovesTimer saves the start time in PlayerPrefs, sets the shared
 * GameConstants.movesTimerStart flag and schedules an Android notification. Update compares the
 * clock with that start each frame and, once the hours have passed, clears the flag and adds
 * timerMovesAward moves. TimerCountDown builds the time left from the same saved values.
 */
using System;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class MovesTimer : MonoBehaviour
{
    DateTime startTime;
    // Use this for initialization
    public void Awake()
    {

        // Restores a start time saved in an earlier run, so Update can keep measuring from it.
        if (PlayerPrefs.HasKey("CurrentHour"))
        {
            startTime = new DateTime(PlayerPrefs.GetInt("CurrentYear"), PlayerPrefs.GetInt("CurrentMonth"), PlayerPrefs.GetInt("CurrentDay"), PlayerPrefs.GetInt("CurrentHour"), PlayerPrefs.GetInt("CurrentMinute"), PlayerPrefs.GetInt("CurrentSeconds"));
        }

        StoreConstants.OnMovesFinished += StartMovesTimer;
        // Keeps this object across scene loads, so the timer and its event subscription outlive
        // each scene.
        DontDestroyOnLoad(gameObject);
    }
	
    private void StartMovesTimer()
    {
        // A repeated event while the timer runs neither resets the start nor schedules another
        // notification.
        if (!GameConstants.movesTimerStart)
        {
            GameConstants.movesTimerStart = true;
            PlayerPrefs.SetInt("CurrentHour", DateTime.Now.Hour);
            PlayerPrefs.SetInt("CurrentMinute", DateTime.Now.Minute);
            PlayerPrefs.SetInt("CurrentSeconds", DateTime.Now.Second);
            PlayerPrefs.SetInt("CurrentDay", DateTime.Now.Day);
            PlayerPrefs.SetInt("CurrentMonth", DateTime.Now.Month);
            PlayerPrefs.SetInt("CurrentYear", DateTime.Now.Year);
            PlayerPrefs.Save();
            // Hours times 3600 gives the delay in seconds, so 3 hours gives 10800.
            EtceteraAndroid.scheduleNotification(DynamicConstants.freeMovesTime*3600,"Decisions",DynamicConstants.timerText,DynamicConstants.timerText,"No extra data",-1);
            // Rebuilt from the saved values rather than from DateTime.Now. This drops fractions of
            // a second, so Update and TimerCountDown both measure from one whole-second start.
            startTime = new DateTime(PlayerPrefs.GetInt("CurrentYear"), PlayerPrefs.GetInt("CurrentMonth"), PlayerPrefs.GetInt("CurrentDay"), PlayerPrefs.GetInt("CurrentHour"), PlayerPrefs.GetInt("CurrentMinute"), PlayerPrefs.GetInt("CurrentSeconds"));
        }
    }
    /// <summary>
    /// Returns the remaining time as text built from its hours, minutes and seconds.
    /// </summary>
    public string TimerCountDown()
    {
        DateTime savedDate = new DateTime(PlayerPrefs.GetInt("CurrentYear"),PlayerPrefs.GetInt("CurrentMonth"),PlayerPrefs.GetInt("CurrentDay"),PlayerPrefs.GetInt("CurrentHour"),PlayerPrefs.GetInt("CurrentMinute"),PlayerPrefs.GetInt("CurrentSeconds"));
        DateTime currentTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
        TimeSpan elapsed = currentTime - savedDate;
        string Hours;
        string Minutes;
        string Seconds;

        // Counts down from freeMovesTime hours. E.g. freeMovesTime 3 and 1h 20m 5s elapsed gives
        // "01: 39: 55".
        TimeSpan remaining = TimeSpan.FromHours(DynamicConstants.freeMovesTime) - elapsed;
        // TotalHours keeps a span of a day or more whole, so 25 hours shows as 25 rather than 01.
        Hours = string.Format("{0:00}", (int)remaining.TotalHours) + ": ";
        Minutes = string.Format("{0:00}", remaining.Minutes) + ": ";
        Seconds = string.Format("{0:00}", remaining.Seconds);
        return Hours + Minutes + Seconds;
    }
    private void Update()
    {
        if (GameConstants.movesTimerStart)
        {
            DateTime currentTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            TimeSpan elapsed = currentTime.Subtract(startTime);

            if (elapsed.TotalHours >= DynamicConstants.freeMovesTime)
            {
                // Clearing the flag at once means the award is added only once per run.
                GameConstants.movesTimerStart = false;

                StoreConstants.totalMoves += DynamicConstants.timerMovesAward;
            }
        }
    }
}
