/*
 * Holds game-wide settings and progress as static members, most of them properties that read or
 * write a persistent key on each access rather than caching a value. Many keys are built from
 * currentStoryNumber and currentPlayingStoryPart, so those two must be set before per-story or
 * per-part values are read or written, or another slot is used. Most setters call PlayerPrefs.Save
 * at once, a few do not. Plain static fields hold session-only flags and counters that start over
 * at each launch.
 */
using System.Collections;
using System.Collections.Generic;
using Fungus;
using UnityEngine;
using Prime31;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameConstants
{

	/////// DYNAMIC DATA LINK/////
	public static string dynamicDataLink = "http://s01.games-server.example/games/init?game_id=decisions_android";
	public static GameStates currentGameState;
	
	public static string IRONSOURCE_APPLICATION_KEY = "YOUR_IRONSOURCE_APP_KEY";

	#region MOPUB
	public static string mopubBannerPhoneID = "YOUR_MOPUB_BANNER_PHONE_AD_UNIT_ID";
	public static string mopubInterstitialPhoneID = "YOUR_MOPUB_INTERSTITIAL_PHONE_AD_UNIT_ID";
	public static string mopubExitAdPhoneID = "YOUR_MOPUB_EXIT_AD_PHONE_AD_UNIT_ID";
	public static string mopubBannerTabID = "YOUR_MOPUB_BANNER_TAB_AD_UNIT_ID";
	public static string mopubInterstitialTabID = "YOUR_MOPUB_INTERSTITIAL_TAB_AD_UNIT_ID";
	public static string mopubExitAdTabID = "YOUR_MOPUB_EXIT_AD_TAB_AD_UNIT_ID";
	#endregion
	
	#region Coin/Move Pack IAP IDs
	
	public static string IAP_COINPACK_1 = "com.ralnovan.decisions.coinpack_1";
	public static string IAP_COINPACK_2 = "com.ralnovan.decisions.coinpack_2";
	public static string IAP_COINPACK_3 = "com.ralnovan.decisions.coinpack_3";
	public static string IAP_MOVEPACK_1 = "com.ralnovan.decisions.movepack_1";
	public static string IAP_MOVEPACK_2 = "com.ralnovan.decisions.movepack_2";
	public static string IAP_MOVEPACK_3 = "com.ralnovan.decisions.movepack_3";
	
	#endregion
	
		
	#region RewardedPlacement
	
	public const string RVP_StoreCoins = "coins_store";
	public const string RVP_StoreMoves = "moves_store";
	public const string RVP_InGameCoins = "coins_ingame";
	public const string RVP_InGameMoves = "moves_ingame";
	public const string RVP_EndScreenReward = "endscreen_coins";
	/// <summary>
	/// Stored through PlayerPrefs directly, and 60 is returned until a value has been set.
	/// </summary>
	public static int InterstitialTimer
	{
		get
		{
			return PlayerPrefs.GetInt("InterstitialTimer", 60);
		}
		set
		{
			PlayerPrefs.SetInt("InterstitialTimer", value);
			PlayerPrefs.Save();
		}
	}

	#endregion

	#region Analytics

	/// <summary>
	/// The current story number.
	/// </summary>
	public static int currentStoryNumber
	{
		get
		{
			// Defaults to 1, so every story-keyed member below addresses story 1 until another
			// number is stored.
			return P31Prefs.getInt("currentStoryNumber", 1);
		}
		set
		{
			P31Prefs.setInt("currentStoryNumber", value);
			PlayerPrefs.Save();
		}
	}

	public static bool movesTimerStart
	{
		get
		{
			// Reads false when the key has never been written.
			return P31Prefs.getBool("movesTimerStart");
		}
		set
		{
			P31Prefs.setBool("movesTimerStart", value);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// The playing story number.
	/// PlayerPrefs Dependent
	/// </summary>
	public static int currentPlayingStoryNumber
	{
		get
		{
			// Separate from currentStoryNumber: none of the composite keys in this class read it,
			// they all use currentStoryNumber.
			return P31Prefs.getInt("currentPlayingStoryNumber", 0);
		}
		set
		{
			P31Prefs.setInt("currentPlayingStoryNumber", value);
			PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// The current chapter number within the story 
	/// PlayerPrefs Dependent
	/// </summary>
	public static int currentPlayingStoryPart
	{
		get
		{
			// Defaults to 0; this is the part number combined with currentStoryNumber in the
			// chapter, opened and completed keys.
			return P31Prefs.getInt("currentPlayingStoryPart", 0);
		}
		set
		{
			P31Prefs.setInt("currentPlayingStoryPart", value);
			PlayerPrefs.Save();
		}
	}
	
	
	public static int currentChapterNumber
	{
		get
		{
			// Key example: story 2, part 3 gives "Story2Part3currentChapterNumber", defaulting to
			// 1. Changing either number first moves both reads and writes to another chapter
			// counter.
			return P31Prefs.getInt("Story" + currentStoryNumber.ToString() + "Part" + currentPlayingStoryPart + "currentChapterNumber", 1);
		}
		set
		{
			P31Prefs.setInt("Story" + currentStoryNumber + "Part" + currentPlayingStoryPart + "currentChapterNumber", value);
			PlayerPrefs.Save();
		}
	}

	public static bool isMovesGiven
	{
		get
		{
			// Example: story 1 reads "Story1isMovesGiven", so each story tracks the grant on its
			// own.
			return P31Prefs.getBool("Story" + currentStoryNumber.ToString() + "isMovesGiven");
		}
		set
		{
			P31Prefs.setBool("Story" + currentStoryNumber + "isMovesGiven", value);
			PlayerPrefs.Save();
		}
	}

	public static bool isIAPBought
	{
		get
		{
			return P31Prefs.getBool("isIAPBought");
		}
		set
		{
			P31Prefs.setBool("isIAPBought", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// The current number of the hidden object level.
	/// </summary>
	public static int currentHiddenObjectLevelNumber
	{
		get
		{
			return P31Prefs.getInt("currentHiddenObjectLevelNumber", 1);
		}
		set
		{
			P31Prefs.setInt("currentHiddenObjectLevelNumber", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int totalVideosWatched
	{
		get
		{
			// Read and written through PlayerPrefs directly, starting at 0.
			return PlayerPrefs.GetInt("totalVideosWatched", 0);
		}
		set
		{
			PlayerPrefs.SetInt("totalVideosWatched",value);
			PlayerPrefs.Save();
		}
	}
	
	public static int totalGameplays
	{
		get
		{
			return PlayerPrefs.GetInt("totalGameplays", 0);
		}
		set
		{
			PlayerPrefs.SetInt("totalGameplays",value);
			PlayerPrefs.Save();
		}
	}

	public static bool isNetConnected()
	{
		// Checks only the device reachability state, not whether any server answers.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			return true;
		}
		else
		{
			// Each unreachable check shows this native alert again before returning false, so
			// callers that poll it repeat the dialog.
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			return false;
		}
	}
	
	public static bool askLocationPermission
	{
		get
		{
			return P31Prefs.getBool("askLocationPermission");
		}
		set
		{
			P31Prefs.setBool("askLocationPermission", value);
			PlayerPrefs.Save();
		}
	}
	
	public static bool isStoryCompleted
	{
		get
		{
			// Example: story 2 uses "isStory2Completed"; the part-level flags are separate keys.
			return P31Prefs.getBool("isStory" + currentStoryNumber + "Completed");
		}
		set
		{
			P31Prefs.setBool("isStory" + currentStoryNumber + "Completed",value);
		}
	}
	
	public static bool isStoryPartOpened
	{
		get
		{
			// Same key format that IsStoryPartOpened builds from explicit numbers, so both agree
			// whenever the arguments equal currentStoryNumber and currentPlayingStoryPart.
			return P31Prefs.getBool("isStory" + currentStoryNumber + "Part" + currentPlayingStoryPart + "Opened");
		}
		set
		{
			P31Prefs.setBool("isStory" + currentStoryNumber + "Part" + currentPlayingStoryPart + "Opened",value);
		}
	}
	
	public static bool IsStoryPartOpened(int storyNumber, int partNumber)
	{
		// Lets callers check any story and part without first changing the current story and part
		// values.
		return P31Prefs.getBool("isStory" + storyNumber + "Part" + partNumber + "Opened");
	}

	public static bool isStoryPartCompleted
	{
		get
		{
			// Example: story 1, part 2 reads "isStory1Part2Completed".
			return P31Prefs.getBool("isStory" + currentStoryNumber + "Part" + currentPlayingStoryPart + "Completed");
		}
		set
		{
			P31Prefs.setBool("isStory" + currentStoryNumber + "Part" + currentPlayingStoryPart + "Completed",value);
		}
	}

	// STORY NAME --// 
	
	public static bool isStoryNameGiven
	{
		get
		{
			// Example: story 2 checks "isStory2NameGiven".
			string keyname = "isStory" + currentStoryNumber.ToString() + "NameGiven";
			return P31Prefs.getBool(keyname);
		}
		set
		{
			string keyname = "isStory" + currentStoryNumber.ToString() + "NameGiven";
			P31Prefs.setBool(keyname, value);
			PlayerPrefs.Save();
		}
	}
	public static bool IsStoryPartCompleted(int storyNumber, int partNumber)
	{
		// Matches the key format of isStoryPartCompleted but takes the numbers as arguments.
		return P31Prefs.getBool("isStory" + storyNumber + "Part" + partNumber + "Completed");
	}
	
	public static string getStoryName()
	{
		// Short codes exist only for stories 1 and 2; any other current story yields an empty
		// string.
		string sName = string.Empty;
		switch (currentStoryNumber)
		{
			case 1:
				sName = "QOH";
				break;
			case 2:
				sName = "BBC";
				break;
		}
		return sName;
	}

	public static string getStoryName(int storyNumber)
	{
		// Same mapping as the parameterless overload, applied to the given number.
		string sName = string.Empty;
		switch (storyNumber)
		{
			case 1:
				sName = "QOH";
				break;
			case 2:
				sName = "BBC";
				break;
		}
		return sName;
	}
	
	public static string getFullStoryName(int storynumber = 0)
	{
		// Omitting the argument or passing 0 falls back to currentStoryNumber; numbers without a
		// case return an empty string.
		if (storynumber == 0) storynumber = currentStoryNumber;
		switch (storynumber)
		{
			case 1:
				return "Queen of Hearts";
			case 2:
				return "Baby Crisis";
		}
		return string.Empty;
	}
	
	public static string getSceneName()
	{
		// Example: story 2 gives "Story2Scene".
		return "Story" + currentStoryNumber + "Scene";
	}

	public static int totalChaptersInStory()
	{
		// Chapter totals are fixed per story: 30 for story 1, 28 for story 2, 0 for any other.
		if (currentStoryNumber == 1)
			return 30;
		else if (currentStoryNumber == 2)
			return 28;
		else
			return 0;
	}

	public static bool checkIfStoryUnlocked(int story)
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so a story with no stored unlock cost,
		// or a cost of 0, gets its unlocked flag set to true before the read. A positive cost
		// leaves the stored flag as it is.
		if (PlayerPrefs.GetInt("CoinsForUnlockingStory" + story.ToString()) == 0)
		{
			P31Prefs.setBool("Story" + story.ToString() + "Unlocked", true);
		}
		return P31Prefs.getBool("Story" + story + "Unlocked");
	}

	public static bool canCollectMove
	{
		get
		{
			return P31Prefs.getBool("canCollectMove");
		}
		set
		{
			P31Prefs.setBool("canCollectMove",value);
			PlayerPrefs.Save();
		}
	}

	public static bool hasOverriddenLanguage
	{
		get
		{
			return P31Prefs.getBool("hasOverriddenLanguage");
		}
		set
		{
			P31Prefs.setBool("hasOverriddenLanguage",value);
			PlayerPrefs.Save();
		}
	}
	public static string PlayerName
	{
		get
		{
			// Per story: story 3 uses "PlayerName3", so each story keeps its own name.
			return P31Prefs.getString("PlayerName" + currentStoryNumber.ToString());
		}
		set
		{
			P31Prefs.setString("PlayerName" + currentStoryNumber.ToString(), value);
		}
	}
	
	public static string previousPlayerName
	{
		get
		{
			return P31Prefs.getString("previousPlayerName");
		}
		set
		{
			P31Prefs.setString("previousPlayerName",value);
		}
	}
	
	
	public static int askedRateUsTranslationNumber
	{
		get
		{
			// Per story through PlayerPrefs, starting at 0; story 2 uses
			// "askedRateUsTranslationNumberfor2".
			return PlayerPrefs.GetInt("askedRateUsTranslationNumberfor" + currentStoryNumber, 0);
		}
		set
		{
			PlayerPrefs.SetInt("askedRateUsTranslationNumberfor" + currentStoryNumber, value);
			PlayerPrefs.Save();
		}
	}

	public static int askedStoryFeedbackRateUsNumber
	{
		get
		{
			// Per-story counter, story 1 uses "askedStoryFeedbackRateUsNumber1".
			return PlayerPrefs.GetInt("askedStoryFeedbackRateUsNumber" + currentStoryNumber, 0);
		}
		set
		{
			PlayerPrefs.SetInt("askedStoryFeedbackRateUsNumber" + currentStoryNumber, value);
			PlayerPrefs.Save();
		}
	}

	public static string currentLanguage
	{
		get
		{
			return P31Prefs.getString("currentLanguage");
		}
		set
		{
			// Only the five listed names select a TextLocalization language, with codes EN, ES,
			// PT, FR and IT. Any other value selects nothing but is still stored below.
			switch (value)
			{
				case "English":
					try
					{
						TextLocalization.SelectLanguage("EN");
					}
						catch (System.Exception e)
						{
							// Null-reference and missing-reference failures are logged and
							// swallowed so the name is still saved; any other exception is
							// rethrown, which skips the save.
							if (e is System.NullReferenceException || e is MissingReferenceException)
							{
								Debug.Log("Error Message");
							}
							else
							{
								throw;
							}
						}
					break;
				case "Spanish":
					try
					{
						TextLocalization.SelectLanguage("ES");
					} 
					catch (System.Exception e)
					{
						if (e is System.NullReferenceException || e is MissingReferenceException)
						{
							Debug.Log("Error Message");
						}
						else
						{
							throw;
						}
					}
					break;
				case "Portuguese":
					try
					{
						TextLocalization.SelectLanguage("PT");
					} 
					catch (System.Exception e)
					{
						if (e is System.NullReferenceException || e is MissingReferenceException)
						{
							Debug.Log("Error Message");
						}
						else
						{
							throw;
						}
					}
					break;
				case "French":
					try
					{
						TextLocalization.SelectLanguage("FR");
					}
					catch (System.Exception e)
					{
						if (e is System.NullReferenceException || e is MissingReferenceException)
						{
							Debug.Log("Error Message");
						}
						else
						{
							throw;
						}
					}
					break;
				case "Italian":
					try
					{
						TextLocalization.SelectLanguage("IT");
					}
					catch (System.Exception e)
					{
						if (e is System.NullReferenceException || e is MissingReferenceException)
						{
							Debug.Log("Error Message");
						}
						else
						{
							throw;
						}
					}
					break;
			}
			// Stores the display name, not the code, and the getter returns it unchanged.
			P31Prefs.setString("currentLanguage", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Not persisted, so it is true again at each launch.
	/// </summary>
	public static bool isShowingLocationPermission = true;
	public static string LastSavedScene
	{
		get
		{
			// Per story, returning "Scene 0" when nothing has been saved for the current story.
			return PlayerPrefs.GetString("LastSavedScene" + currentStoryNumber,"Scene 0");
		}
		set
		{
			PlayerPrefs.SetString("LastSavedScene" + currentStoryNumber, value);
			PlayerPrefs.Save();
		}
	}

	public static int sessionCount
	{
		get
		{
			// Defaults to 0 and does not depend on the current story.
			return P31Prefs.getInt("sessionCount", 0);
		}
		set
		{
			P31Prefs.setInt("sessionCount", value);
			PlayerPrefs.Save();
		}
	}
	
	public static int daysSinceInstall
	{
		get
		{
			return P31Prefs.getInt("daysSinceInstall", 0);
		}
		set
		{
			P31Prefs.setInt("daysSinceInstall", value);
			PlayerPrefs.Save();
		}
	}
	

	public static bool newSession
	{
		get
		{
			return P31Prefs.getBool("newSession");
		}
		set
		{
			P31Prefs.setBool("newSession",value);
			PlayerPrefs.Save();
		}
	}
	
	public static int offlinePlays
	{
		get
		{
			// Read and written through PlayerPrefs directly; each write is also logged.
			return PlayerPrefs.GetInt("offlinePlays", 0);
		}
		set
		{
			PlayerPrefs.SetInt("offlinePlays", value);
			Debug.Log("OFFLINE PLAY = " + value);
			PlayerPrefs.Save();
		}
	}

	public static bool newSessionForUpdate
	{
		get
		{
			// Reads false until set, like the other boolean flags here.
			return P31Prefs.getBool("newSessionForUpdate");
		}
		set
		{
			P31Prefs.setBool("newSessionForUpdate",value);
			PlayerPrefs.Save();
		}
	}
	
	public static bool newSessionForAd
	{
		get
		{
			return P31Prefs.getBool("newSessionForAd");
		}
		set
		{
			P31Prefs.setBool("newSessionForAd",value);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Is the internet on the first time the game is loaded?
	/// </summary>
	public static bool turnedOnInternet
	{
		get
		{
			return P31Prefs.getBool("turnedOnInternet");
		}
		set
		{
			P31Prefs.setBool("turnedOnInternet",value);
			PlayerPrefs.Save();
		}
	}
	
	public static bool isStoryOrderFetched
	{
		get
		{
			return P31Prefs.getBool("isStoryOrderFetched");
		}
		set
		{
			P31Prefs.setBool("isStoryOrderFetched",value);
			PlayerPrefs.Save();
		}
	}
	
	public static int IAPCount
	{
		get
		{
			// Defaults to 0 and is shared across all stories.
			return P31Prefs.getInt("IAPCount", 0);
		}
		set
		{
			P31Prefs.setInt("IAPCount", value);
			PlayerPrefs.Save();
		}
	}

	
	/// <summary>
	/// The total number of stories in the game. (always hardcoded;)
	/// </summary>
	public static int totalNumberOfStories = 14;
	
	/// <summary>
	/// Is the in-game popup which shows unlocked  in-game store?
	/// </summary>
	public static bool isStoreLoaded = false;
	
	/// <summary>
	/// Is the settings manager which should be disabled when going to the main menu?
	/// </summary>
	public static bool isSettingsPopup = false;
	
	/// <summary>
	/// Is the subscribe to newsletter popup active currently?
	/// </summary>
	public static bool isPNSURLOpened = false;

	/// <summary>
    /// Is the AD ID communicated event being proccessed? 
    /// </summary>
    public static bool isADIDProvided = false;

	/// <summary>
	/// In-memory flag, false at each launch.
	/// </summary>
	public static bool isExitGamePopupActive = false;

	/// <summary>
	/// Interstitial load state, held in memory only and false at launch.
	/// </summary>
	public static bool isInterstitialLoaded = false;

	public static bool isInterstitialRequested = false;

	/// <summary>
	/// In-memory flag, false at each launch unless code changes it.
	/// </summary>
	public static bool isUnlockedBuild = false;
	/// <summary>
	/// Per-level counters held only in memory, starting at 0 on each launch; nothing in this class
	/// resets them between levels.
	/// </summary>
	public static int hintsUsedInLevel = 0;
	public static int timerUsedInLevel = 0;
	/// <summary>
	/// Coin totals spent on hints and on timers, kept in memory and starting at 0.
	/// </summary>
	public static int coinsUsedForHints = 0;
	public static int coinsUsedForTimer = 0;
	
	#endregion
}
