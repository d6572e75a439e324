/*
 * Static properties keep game tuning values, such as coin and move awards, story layout, dress
 * prices and timer settings, in PlayerPrefs so they survive restarts. Each getter returns a
 * built-in default when its key was never written. Each setter writes the value and calls
 * PlayerPrefs.Save at once, so a run of assignments writes storage once per property. Array and
 * bool values go through PlayerPrefsX. DynamicRALVENIXValues fills these values at startup, either
 * with offline defaults or with numbers from the server, and gameplay code reads them afterwards.
 */
using UnityEngine;

public class DynamicConstants : MonoBehaviour {

	/// <summary>
	/// Defaults to 100 when never stored. The loader in this document assigns only
	/// UpdatedGameVersion and never writes this key.
	/// </summary>
	public static int CurrentGameVersion{
		get
		{
			return PlayerPrefs.GetInt("GameVersion",100);
		}
		set
		{
			PlayerPrefs.SetInt("GameVersion",value);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Written from the server's latest_version field. It shares the default of 100 with
	/// CurrentGameVersion, so the two are equal until a fetch changes this one.
	/// </summary>
	public static int UpdatedGameVersion{
		get
		{
			return PlayerPrefs.GetInt("UpdatedGameVersion",100);
		}
		set
		{
			PlayerPrefs.SetInt("UpdatedGameVersion",value);
			PlayerPrefs.Save();
		}
	}
	
	public static int gameStartCoinsAwarded{
		get
		{
			return(PlayerPrefs.GetInt("gameStartCoinsAwarded",50));
		}
		set
		{
			PlayerPrefs.SetInt("gameStartCoinsAwarded",value);
			PlayerPrefs.Save();
		}
	}

	public static int gameStartMovesAwarded{
		get
		{
			return(PlayerPrefs.GetInt("gameStartMovesAwarded",10));
		}
		set
		{
			PlayerPrefs.SetInt("gameStartMovesAwarded",value);
			PlayerPrefs.Save();
		}
	}
	

	/// <summary>
	/// Written from the server's grace_plays field and defaults to 3 when absent.
	/// </summary>
	public static int offlinePlaysAllowed{
		get
		{
			return PlayerPrefs.GetInt("offlinePlaysAllowed",3);
		}
		set
		{
			PlayerPrefs.SetInt("offlinePlaysAllowed",value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// While false, the loader writes the offline defaults at startup before trying the network. It
	/// becomes true once a server response has a result object.
	/// </summary>
	public static bool onlineValuesFetched {
		get{
			return PlayerPrefsX.GetBool("OnlineValuesFetched",false);
		}
		set{
			PlayerPrefsX.SetBool("OnlineValuesFetched",value);
			PlayerPrefs.Save();
		}
	}
	#region StoryGenre
	/// <summary>
	/// The story arrays (genres, parts, chapters, unlock coins and unlock moves) are parallel by
	/// story index and are replaced as whole arrays. Their getters pass no default, so they hold
	/// real data only after LoadOfflineValues or a fetch has written them. The offline set gives
	/// two entries each.
	/// </summary>
	public static string[] storyGenres
	{
		get
		{
			return PlayerPrefsX.GetStringArray("storyGenres");
		}
		set
		{
			PlayerPrefsX.SetStringArray("storyGenres",value);
			PlayerPrefs.Save();
		}		
	}
	
	/// <summary>
	/// Only LoadOfflineValues assigns this, setting it to 2. A server fetch replaces the story
	/// arrays but leaves this count unchanged.
	/// </summary>
	public static int numberOfStories{
		get{
			return(PlayerPrefs.GetInt("numberOfStories",2));
		}
		set{
			PlayerPrefs.SetInt("numberOfStories",value);
			PlayerPrefs.Save();
		}
	}

	public static int[] storyParts{
		get
		{
			return PlayerPrefsX.GetIntArray("storyParts");
		}
		set
		{
			PlayerPrefsX.SetIntArray("storyParts",value);
			PlayerPrefs.Save();
		}
	}

	public static int[] storyChapters{
		get
		{
			return PlayerPrefsX.GetIntArray("storyChapters");
		}
		set
		{
			PlayerPrefsX.SetIntArray("storyChapters",value);
			PlayerPrefs.Save();
		}
	}
	
	public static int[] storyCoinsForUnlockPart1{
		get
		{
			return PlayerPrefsX.GetIntArray("storyCoinsForUnlockPart1");
		}
		set
		{
			PlayerPrefsX.SetIntArray("storyCoinsForUnlockPart1",value);
			PlayerPrefs.Save();
		}
	}
	
	
	public static int[] storyCoinsForUnlockPart2{
		get
		{
			return PlayerPrefsX.GetIntArray("storyCoinsForUnlockPart2");		
		}
		set
		{
			PlayerPrefsX.SetIntArray("storyCoinsForUnlockPart2",value);
			PlayerPrefs.Save();
		}
	}
	
	public static int[] storyMovesOnUnlockPart1{
		get
		{
			return PlayerPrefsX.GetIntArray("storyMovesOnUnlockPart1");	
		}
		set
		{
			PlayerPrefsX.SetIntArray("storyMovesOnUnlockPart1",value);
			PlayerPrefs.Save();
		}
	}
	
	public static int[] storyMovesOnUnlockPart2{
		get
		{
			return PlayerPrefsX.GetIntArray("storyMovesOnUnlockPart2");	
		}
		set
		{
			PlayerPrefsX.SetIntArray("storyMovesOnUnlockPart2",value);
			PlayerPrefs.Save();
		}
	}

 
	#endregion
	
	#region RegularMode
	

	
	public static int levelEndCoinsAwarded{
		get
		{
			return(PlayerPrefs.GetInt("levelEndCoinsAwarded",10));
		}
		set
		{
			PlayerPrefs.SetInt("levelEndCoinsAwarded",value);
			PlayerPrefs.Save();
		}
	}
	
	public static int levelEndCoinsVideo{
		get
		{
			return PlayerPrefs.GetInt("levelEndCoinsVideo",15);
		}
		set{
			PlayerPrefs.SetInt("levelEndCoinsVideo",value);
			PlayerPrefs.Save();
		}
	}
	
	public static int dialogUnlockCoinsValue{
		get
		{
			return(PlayerPrefs.GetInt("dialogUnlockCoinsValue",20));
		}
		set
		{
			PlayerPrefs.SetInt("dialogUnlockCoinsValue",value);
			PlayerPrefs.Save();
		}
	}
	#endregion
	#region RegularModeDress
	public static int[] DressUnlockValues
	{
		get
		{
			return PlayerPrefsX.GetIntArray("DressUnlockValues");
		}
		set
		{
			PlayerPrefsX.SetIntArray("DressUnlockValues",value);
			PlayerPrefs.Save();
		}		
	}

	/// <summary>
	/// The option index is 1-based: option 1 reads element 0. With the offline prices {25,50},
	/// option 2 returns 50, and option 3 is greater than Length 2 and returns 0. The array property
	/// is read from prefs again on each access.
	/// </summary>
	public static int GetDressUnlockValue(int option)
	{
		if(option <= DressUnlockValues.Length)
		{
			return DressUnlockValues[option-1];
		}
		else return 0;
	}

	public static int CoinsRequiredForAccessory{
		get{
			return PlayerPrefs.GetInt ("CoinsRequiredForAccessory", 50);
		}
		set{
			PlayerPrefs.SetInt ("CoinsRequiredForAccessory", value);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// The loader writes this from free_moves_timer and timerMovesAward from timer_moves_awarded.
	/// Otherwise they default to 1 and 4.
	/// </summary>
	public static int freeMovesTime{
		get{
			return PlayerPrefs.GetInt ("freeMovesTime", 1);
		}
		set{
			PlayerPrefs.SetInt ("freeMovesTime", value);
			PlayerPrefs.Save ();
		}

	}

	public static int timerMovesAward{
		get{
			return PlayerPrefs.GetInt ("timerMovesAward", 4);
		}
		set{
			PlayerPrefs.SetInt ("timerMovesAward", value);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Message with a fixed default. No server field in the loader writes this key.
	/// </summary>
	public static string timerText{
		get{
			return PlayerPrefs.GetString ("timerText", "Your free moves have been added!");
		}
		set{
			PlayerPrefs.SetString ("timerText", value);
			PlayerPrefs.Save ();
		}
	}
	
	#endregion

}
