/*
 * A persistent singleton loads remote configuration at startup and stores it into DynamicConstants
 * and StoreConstants. Start runs LoadDynamicData as a coroutine. The coroutine first writes
 * offline defaults unless server values were stored before, then waits for Caching.ready. When a
 * network is reachable, it downloads JSON from GameConstants.dynamicDataLink and copies each
 * recognised field, keeping the stored value whenever a number fails to parse. It then downloads
 * two promo images into static fields and sets bUrlLoad. On a first run it finally grants starting
 * coins and moves to zero balances.
 */
using UnityEngine;
using System.Collections;
using System;

public class DynamicRALVENIXValues : MonoBehaviour {

	/// <summary>
	/// The first instance, kept across scene loads. Any later copy destroys its own GameObject in
	/// Awake.
	/// </summary>
	private static DynamicRALVENIXValues instance;
	public static WWW wwwUrl;
	/// <summary>
	/// Set true only after promoTex1 and promoTex2 have both been assigned, so readers can check it
	/// before showing those textures.
	/// </summary>
	public static bool bUrlLoad;
	public static WWW promoURL1;
	public static WWW promoURL2;
	public static WWW promoURL3;
	public static string promoU1;
	public static string promoU2;
	public static string promoU3;
	public static string clickURL1;
	public static string clickURL2;
	public static string clickURL3;
	public static string promoCampaign1;
	public static string promoCampaign2;
	public static string promoCampaign3;
	public static Texture promoTex1;
	public static Texture promoTex2;
	public static Texture promoTex3;

	void Awake()
	{
		if (instance == null) 
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
	}
	// Use this for initialization
	void Start () {
		// Runs as a coroutine because the load waits on caching and on network requests across
		// frames.
		StartCoroutine(LoadDynamicData());
	}

	/// <summary>
	/// Writes defaults for two stories, with arrays indexed by story. Story 0 ("Romance") has 2
	/// parts and 30 chapters, and story 1 has 2 parts and 28 chapters. Both coin-unlock arrays are
	/// new int[2], so all those costs are zero. This does not touch onlineValuesFetched, and each
	/// assignment saves prefs on its own.
	/// </summary>
	void LoadOfflineValues(){
		DynamicConstants.storyGenres = new string[2]{"Romance","Drama"};
		DynamicConstants.numberOfStories = 2;
		DynamicConstants.storyParts = new int[2]{2,2};
		DynamicConstants.storyChapters = new int[2]{30,28};
		DynamicConstants.storyCoinsForUnlockPart1 = new int[2];
		DynamicConstants.storyCoinsForUnlockPart2 = new int[2];
		DynamicConstants.storyMovesOnUnlockPart1 = new int[2]{0, 10};
		DynamicConstants.storyMovesOnUnlockPart2 = new int[2]{5, 5};	
		DynamicConstants.dialogUnlockCoinsValue = 20;		
		DynamicConstants.DressUnlockValues = new int[2]{25,50};
		DynamicConstants.gameStartCoinsAwarded = 50;
		DynamicConstants.gameStartMovesAwarded = 10;		
	}

	IEnumerator LoadDynamicData()
	{
		// On the first run, or until a fetch has succeeded, defaults are written up front so
		// readers have values even if the request below fails.
		if (!DynamicConstants.onlineValuesFetched) {
			LoadOfflineValues();
		}
		
		// Yields one frame at a time until Unity's cache system reports ready.
		while(!Caching.ready)
			yield return null;		
		
		// Only reachability is checked here. When it reports NotReachable, the else branch at the
		// end writes the offline defaults again.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{						
			WWW req = new WWW (GameConstants.dynamicDataLink);
			
			yield return req;
			
			if (req.error == null) 
			{

				// The casts expect JSON objects as Hashtable and arrays as ArrayList. The
				// null-conditional lookups below give null when "result" or "more_games" is
				// missing.
				Hashtable reqData = (Hashtable)Mini_JSON.jsonDecode(req.text);

				Hashtable result = reqData["result"] as Hashtable;

				Hashtable promo = result?["ingame_promo"] as Hashtable;
				
				Hashtable promos = result?["more_games"] as Hashtable;
				
				Hashtable one = promos?["one"] as Hashtable;
				
				Hashtable two = promos?["two"] as Hashtable;
				
				Hashtable three = promos?["three"] as Hashtable;	

				if(result != null)	
				{
					// Each value below is committed only when TryParse succeeds. TryParse
					// overwrites its out argument even on failure, so the success check, not this
					// seed, keeps the stored setting unchanged.
					int newgameversion = DynamicConstants.UpdatedGameVersion;
					int newofflineplayesallowed = DynamicConstants.offlinePlaysAllowed;
					int newFreq = GameConstants.InterstitialTimer;
					int newCoinPack_Free = StoreConstants.CoinPack_Free;
					int newCoinPack_1 = StoreConstants.CoinPack_1;
					int newCoinPack_2 = StoreConstants.CoinPack_2;
					int newCoinPack_3 = StoreConstants.CoinPack_3;
					int newMovePack_Free = StoreConstants.MovePack_Free;
					int newMovePack_1 = StoreConstants.MovePack_1;
					int newMovePack_2 = StoreConstants.MovePack_2;
					int newMovePack_3 = StoreConstants.MovePack_3;
					int newRewardedMoves = StoreConstants.Rewarded_Moves;
					int newRewardedCoins = StoreConstants.Rewarded_Coins;
			
				
					int newlevelEndCoinsAwarded = DynamicConstants.levelEndCoinsAwarded;
					int newlevelEndCoinsVideo = DynamicConstants.levelEndCoinsVideo;
					int newcoinsAwardedAtStart = DynamicConstants.gameStartCoinsAwarded;
					int newmovesAwardedAtStart = DynamicConstants.gameStartMovesAwarded;
 
					int newcoinsrequiredfordialogue = DynamicConstants.dialogUnlockCoinsValue;

					int newcoinsrequiredforaccessory = DynamicConstants.CoinsRequiredForAccessory;
					int[] newcoinsrequireddress = DynamicConstants.DressUnlockValues;

					int newfreemovestimer = DynamicConstants.freeMovesTime;
					int newtimermovesaward = DynamicConstants.timerMovesAward;

					// interstitial_timer sits directly under result, not under extras. A missing
					// key reads as null from the Hashtable and is skipped. Trim lets text such as
					// " 30 " parse to 30.
					if(result["interstitial_timer"] != null)
					{
						bool prefsInterstitialTimerSuccess = Int32.TryParse(result["interstitial_timer"].ToString().Trim(),out newFreq);
						if(prefsInterstitialTimerSuccess){
							GameConstants.InterstitialTimer = newFreq;
						}
					}

					Hashtable extras = result["extras"] as Hashtable;
								
					if(extras != null)	
					{
						// Each array field is rebuilt element by element with Convert, so the
						// stored array takes the server's length. For example, story_parts [2,2]
						// becomes {2,2}. This replaces the whole stored array, not single entries.
						ArrayList prefsstoryGenres = extras["story_genres"] as ArrayList;
						System.Collections.Generic.List<string> newstoryGenres = new System.Collections.Generic.List<string>();
						for (int i=0; i<prefsstoryGenres.Count; i++) {
							newstoryGenres.Add(Convert.ToString (prefsstoryGenres[i]));
						}
						DynamicConstants.storyGenres = newstoryGenres.ToArray();
						
						ArrayList prefsstoryParts = extras["story_parts"] as ArrayList;
						System.Collections.Generic.List<int> newstoryParts = new System.Collections.Generic.List<int>();
						for (int j=0; j<prefsstoryParts.Count; j++) {
							newstoryParts.Add(Convert.ToInt32 (prefsstoryParts[j]));
						}
						DynamicConstants.storyParts = newstoryParts.ToArray();
						
						ArrayList prefsstoryChapters = extras["story_chapters"] as ArrayList;
						System.Collections.Generic.List<int> newstoryChapters = new System.Collections.Generic.List<int>();
						for (int k=0; k<prefsstoryChapters.Count; k++) {
							newstoryChapters.Add(Convert.ToInt32 (prefsstoryChapters[k]));
						}
						DynamicConstants.storyChapters = newstoryChapters.ToArray();
						
						ArrayList prefsstoryCoinsForUnlockPart1 = extras["coins_for_unlock_1"] as ArrayList;
						System.Collections.Generic.List<int> newstoryCoinsForUnlockPart1 = new System.Collections.Generic.List<int>();
						for (int l=0; l<prefsstoryCoinsForUnlockPart1.Count; l++) {
							newstoryCoinsForUnlockPart1.Add(Convert.ToInt32 (prefsstoryCoinsForUnlockPart1[l]));
						}
						DynamicConstants.storyCoinsForUnlockPart1 = newstoryCoinsForUnlockPart1.ToArray();
						
						ArrayList prefsstoryCoinsForUnlockPart2 = extras["coins_for_unlock_2"] as ArrayList;
						System.Collections.Generic.List<int> newstoryCoinsForUnlockPart2 = new System.Collections.Generic.List<int>();
						for (int m=0; m<prefsstoryCoinsForUnlockPart2.Count; m++) {
							newstoryCoinsForUnlockPart2.Add(Convert.ToInt32 (prefsstoryCoinsForUnlockPart2[m]));
						}
						DynamicConstants.storyCoinsForUnlockPart2 = newstoryCoinsForUnlockPart2.ToArray();
						
						ArrayList prefsstoryMovesOnUnlockPart1 = extras["moves_on_unlock_1"] as ArrayList;
						System.Collections.Generic.List<int> newstoryMovesOnUnlockPart1 = new System.Collections.Generic.List<int>();
						for (int n=0; n<prefsstoryMovesOnUnlockPart1.Count; n++) {
							newstoryMovesOnUnlockPart1.Add(Convert.ToInt32 (prefsstoryMovesOnUnlockPart1[n]));
						}
						DynamicConstants.storyMovesOnUnlockPart1 = newstoryMovesOnUnlockPart1.ToArray();
						
						ArrayList prefsstoryMovesOnUnlockPart2 = extras["moves_on_unlock_2"] as ArrayList;
						System.Collections.Generic.List<int> newstoryMovesOnUnlockPart2 = new System.Collections.Generic.List<int>();
						for (int o=0; o<prefsstoryMovesOnUnlockPart2.Count; o++) {
							newstoryMovesOnUnlockPart2.Add(Convert.ToInt32 (prefsstoryMovesOnUnlockPart2[o]));
						}
						DynamicConstants.storyMovesOnUnlockPart2 = newstoryMovesOnUnlockPart2.ToArray();
						

						// Scalar fields go through ToString().Trim() so numeric and string JSON
						// values both parse. A value whose text is "12.5" fails Int32.TryParse and
						// leaves the current setting in place.
						bool prefsCoinPackFreeSuccess = Int32.TryParse(extras["coinpack_free"].ToString().Trim(),out newCoinPack_Free);
						if(prefsCoinPackFreeSuccess)
						{
							StoreConstants.CoinPack_Free = newCoinPack_Free;
						}

						bool prefsCoinPack1Success = Int32.TryParse(extras["coinpack_1"].ToString().Trim(),out newCoinPack_1);
						if(prefsCoinPack1Success)
						{
							StoreConstants.CoinPack_1 = newCoinPack_1;
						}
						
						bool prefsCoinPack2Success = Int32.TryParse(extras["coinpack_2"].ToString().Trim(),out newCoinPack_2);
						if(prefsCoinPack2Success)
						{
							StoreConstants.CoinPack_2 = newCoinPack_2;
						}

						bool prefsCoinPack3Success = Int32.TryParse(extras["coinpack_3"].ToString().Trim(),out newCoinPack_3);
						if(prefsCoinPack3Success)
						{
							StoreConstants.CoinPack_3 = newCoinPack_3;
						}

						bool prefsMovePackFreeSuccess = Int32.TryParse(extras["movepack_free"].ToString().Trim(),out newMovePack_Free);
						if(prefsMovePackFreeSuccess)
						{
							StoreConstants.MovePack_Free = newMovePack_Free;
						}
						
						bool prefsMovePack1Success = Int32.TryParse(extras["movepack_1"].ToString().Trim(),out newMovePack_1);
						if(prefsMovePack1Success)
						{
							StoreConstants.MovePack_1 = newMovePack_1;
						}
						
						bool prefsMovePack2Success = Int32.TryParse(extras["movepack_2"].ToString().Trim(),out newMovePack_2);
						if(prefsMovePack2Success)
						{
							StoreConstants.MovePack_2 = newMovePack_2;
						}
												
						bool prefsMovePack3Success = Int32.TryParse(extras["movepack_3"].ToString().Trim(),out newMovePack_3);
						if(prefsMovePack3Success)
						{
							StoreConstants.MovePack_3 = newMovePack_3;
						}

						bool prefsRewardedMovesSuccess = Int32.TryParse(extras["rewarded_moves"].ToString().Trim(),out newRewardedMoves);
						if(prefsRewardedMovesSuccess)
						{
							StoreConstants.Rewarded_Moves = newRewardedMoves;
						}
						
						bool prefsRewardedCoinsSuccess = Int32.TryParse(extras["rewarded_coins"].ToString().Trim(),out newRewardedCoins);
						if(prefsRewardedCoinsSuccess)
						{
							StoreConstants.Rewarded_Coins = newRewardedCoins;
						}

						bool prefsLevelEndCoinsSuccess = Int32.TryParse(extras["level_end_coins_awarded"].ToString().Trim(),out newlevelEndCoinsAwarded);
						if(prefsLevelEndCoinsSuccess)
						{
							DynamicConstants.levelEndCoinsAwarded = newlevelEndCoinsAwarded;
						}
						
						bool prefsLevelEndVideoSuccess = Int32.TryParse(extras["level_end_coins_video"].ToString().Trim(),out newlevelEndCoinsVideo);
						if(prefsLevelEndVideoSuccess)
						{
							DynamicConstants.levelEndCoinsVideo = newlevelEndCoinsVideo;
						}
					
						bool prefsAtStartCoinsSuccess = Int32.TryParse(extras["coins_awarded_at_start"].ToString().Trim(),out newcoinsAwardedAtStart);
						if(prefsAtStartCoinsSuccess)
						{
							DynamicConstants.gameStartCoinsAwarded = newcoinsAwardedAtStart;
						}
						
						bool prefsAtStartMovesSuccess = Int32.TryParse(extras["moves_awarded_at_start"].ToString().Trim(),out newmovesAwardedAtStart);
						if(prefsAtStartMovesSuccess)
						{
							DynamicConstants.gameStartMovesAwarded = newmovesAwardedAtStart;
						}
							
						bool prefsCoinsRequiredDialogueSuccess = Int32.TryParse(extras["coins_required_for_dialogue"].ToString().Trim(),out newcoinsrequiredfordialogue);
						if(prefsCoinsRequiredDialogueSuccess)
						{
							DynamicConstants.dialogUnlockCoinsValue = newcoinsrequiredfordialogue;
						}
						
						bool prefsCoinsRequiredAccessorySuccess = Int32.TryParse(extras["coins_required_for_accessory"].ToString().Trim(),out newcoinsrequiredforaccessory);
						if(prefsCoinsRequiredAccessorySuccess)
						{
							DynamicConstants.CoinsRequiredForAccessory = newcoinsrequiredforaccessory;
						}
	
						// The server's dress prices replace the whole array, which
						// GetDressUnlockValue indexes from 1.
						ArrayList prefsCoinsRequiredDressValues = extras["coins_for_dresses"] as ArrayList;
						System.Collections.Generic.List<int> newcoinsrequireddresses = new System.Collections.Generic.List<int>();
						for (int n=0; n<prefsCoinsRequiredDressValues.Count; n++) {
							newcoinsrequireddresses.Add(Convert.ToInt32 (prefsCoinsRequiredDressValues[n]));
						}
						DynamicConstants.DressUnlockValues = newcoinsrequireddresses.ToArray();
						
						bool prefsFreeMovesTimerSuccess = Int32.TryParse(extras["free_moves_timer"].ToString().Trim(),out newfreemovestimer);
						if(prefsFreeMovesTimerSuccess)
						{
							DynamicConstants.freeMovesTime = newfreemovestimer;
						}

						bool prefsTimerMovesSuccess = Int32.TryParse(extras["timer_moves_awarded"].ToString().Trim(),out newtimermovesaward);
						if(prefsTimerMovesSuccess)
						{
							DynamicConstants.timerMovesAward = newtimermovesaward;
						}

						// latest_version feeds UpdatedGameVersion and grace_plays feeds
						// offlinePlaysAllowed, both only on a successful parse.
						bool versionSuccess = Int32.TryParse(extras["latest_version"].ToString().Trim(),out newgameversion);
						if(versionSuccess){
							DynamicConstants.UpdatedGameVersion = newgameversion;
						}

						bool playsSuccess = Int32.TryParse(extras["grace_plays"].ToString().Trim(),out newofflineplayesallowed);
						if(playsSuccess){
							DynamicConstants.offlinePlaysAllowed = newofflineplayesallowed;
						}
					}
						
					// Set whenever result exists, even if extras was absent. From then on, startup
					// skips the offline defaults unless the network is unreachable.
					DynamicConstants.onlineValuesFetched = true;
					
					// Promo images load one after another. The click URL and campaign are stored
					// before each download finishes, and each texture is read only after its yield
					// has completed the request.
					promoURL1 = new WWW(one["image_url"].ToString());
					clickURL1 = one["click_url"].ToString();
					promoCampaign1 = one["campaign"].ToString();
					
					yield return promoURL1;
					
					promoTex1 = promoURL1.texture;
					
					promoURL2 = new WWW(two["image_url"].ToString());
					clickURL2 = two["click_url"].ToString();
					promoCampaign2 = two["campaign"].ToString();
					
					yield return promoURL2;
					
					promoTex2 = promoURL2.texture;
					
					bUrlLoad=true;
					
					// The setters have already saved one by one. This Save flushes prefs once more
					// after the whole batch.
					PlayerPrefs.Save();
				}
					
					
			}
			else
			{
				// On a request error only the message is logged. Whatever values were stored
				// before, fetched or default, stay in place.
				Debug.Log(req.error);
			}
		}
		else
		{
			// With no network the offline defaults are written even if server values were stored
			// earlier, replacing those story arrays and other defaults.
			LoadOfflineValues();
		}
		// This grant runs after every path: success, request error or offline. The marker is read
		// through P31Prefs and written with PlayerPrefs.SetInt.
		int isFirstTime = 0;
		if (Prime31.P31Prefs.hasKey("isFirstTimeCoins")) {
			isFirstTime = Prime31.P31Prefs.getInt("isFirstTimeCoins", 0);
		}
		if (isFirstTime == 0) {
			PlayerPrefs.SetInt ("isFirstTimeCoins", 1);
			// Balances are topped up only when they are exactly zero. For example, totalCoins 0
			// becomes gameStartCoinsAwarded (default 50) and earnedCoins matches it, while a
			// nonzero balance is left alone.
			if(StoreConstants.totalCoins == 0)
			{
				StoreConstants.totalCoins = DynamicConstants.gameStartCoinsAwarded;
				StoreConstants.earnedCoins = DynamicConstants.gameStartCoinsAwarded;
			}
			if(StoreConstants.totalMoves == 0)
			{
				StoreConstants.totalMoves = DynamicConstants.gameStartMovesAwarded;
			}
		}
	
		
	}

}
