/*
 * Drives the chapter start screen: Start fills in the chapter title key, progress text and splash
 * image from the current story, part and chapter, and Play decides whether the chapter may begin.
 * Play charges one move only the first time a chapter is played, writing 1 to the collected flag
 * that ChapterEnd later reads to pay the coin reward. Offline starts are allowed only up to a
 * configured count. PlayChapter instead jumps straight to the story scene for a chapter number
 * counted across the whole story.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Wrapper so Unity can serialize a list of sprite arrays; chapterImageSplash holds one per story
/// and is indexed by story and then by part.
/// </summary>
[System.Serializable]
public class ChapterImagesList {

	[Tooltip ("All Images for each part of the chapter")]
	public Sprite[] chapterImages;
}

public class ChapterPlay : MonoBehaviour {

	public Text chapterName;
	public Text chapterProgress;
	public Image chapterImage;
	public ChapterImagesList[] chapterImageSplash;
	public GameObject outOfMoves,movesForPlay,offlinePopup;
	public GameObject LoadingScreen ;

	// Use this for initialization
	void Start () {
		int chaptersPerPart = DynamicConstants.storyChapters[GameConstants.currentStoryNumber-1] / DynamicConstants.storyParts[GameConstants.currentStoryNumber-1];
		chapterName.gameObject.SetActive (false);
		// The title key uses the story-wide chapter number: with 6 chapters per part, part 2
		// chapter 3 gives S<story>chapter9.
		chapterName.GetComponent<TextLocalize>().key = "S" + GameConstants.currentStoryNumber + "chapter" + (chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1) + GameConstants.currentChapterNumber);
		chapterName.gameObject.SetActive (true);
		// A chapter already paid for or rewarded starts free, so the move cost display is hidden.
		if (PlayerPrefs.HasKey ("S" + GameConstants.currentStoryNumber + "P" + GameConstants.currentPlayingStoryPart + "C" + GameConstants.currentChapterNumber + "collected")) {
			movesForPlay.SetActive (false);
		}

		// Progress counts chapters within the part and is set only for multi-part stories; any
		// language not listed gets English.
		if (DynamicConstants.storyParts[GameConstants.currentStoryNumber-1] > 1) {
			switch (GameConstants.currentLanguage) {
			case "French":
				chapterProgress.text = "Chapitre " + GameConstants.currentChapterNumber + " sur " + chaptersPerPart;
				break;
			case "Italian":
				chapterProgress.text = "Capitolo " + GameConstants.currentChapterNumber + " di " + chaptersPerPart;
				break;
			case "Spanish":       
				chapterProgress.text = "Capítulo " + GameConstants.currentChapterNumber + " de " + chaptersPerPart;
				break;
			case "Portuguese":       
				chapterProgress.text = "Capítulo " + GameConstants.currentChapterNumber + " de " + chaptersPerPart;
				break;
			default:
				chapterProgress.text = "Chapter " + GameConstants.currentChapterNumber + " of " + chaptersPerPart;
				break;
			}
			
			chapterImage.sprite = chapterImageSplash [GameConstants.currentStoryNumber - 1].chapterImages [GameConstants.currentPlayingStoryPart - 1];
		} else {
			// Single-part stories always use the first image.
			chapterImage.sprite = chapterImageSplash [GameConstants.currentStoryNumber - 1].chapterImages [0];		
		}
	}

	public void Play(){
		// On the first Play of a session, the interstitial timer restarts from zero.
		if (GameConstants.newSession == true) {
			RALVENIXAdHelper.interstitialTimer = 0f;
			GameConstants.newSession = false;
		}
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			// Every offline attempt is counted, including ones the check below refuses.
			GameConstants.offlinePlays++;
			RALVENIXFireBaseHelper.LogFireBaseEvent ("internet", "status", 0);
		}else{
			RALVENIXFireBaseHelper.LogFireBaseEvent ("internet", "status", 1);
		}
		// Online starts are always allowed, and offline ones only while the count stays within
		// offlinePlaysAllowed. With 2 allowed, the third offline attempt makes the count 3 and
		// shows the popup.
		if (GameConstants.offlinePlays <= DynamicConstants.offlinePlaysAllowed || Application.internetReachability != NetworkReachability.NotReachable) {
			// Clears the flag that ShowOfflinePopup raises once a start goes through.
			if (GameConstants.turnedOnInternet) {
				GameConstants.turnedOnInternet = false;
			}
			// Already collected chapters replay without spending a move.
			if (PlayerPrefs.HasKey ("S" + GameConstants.currentStoryNumber+ "P" + GameConstants.currentPlayingStoryPart + "C" + GameConstants.currentChapterNumber + "collected")) {
				LoadingScreen.SetActive (true);
				GameplayEvents ();
			} else {
				// With no moves left, the out-of-moves popup is shown and nothing starts.
				if (StoreConstants.totalMoves < 1) {
					outOfMoves.SetActive (true);
					RALVENIXFireBaseHelper.LogFireBaseEvent ("out_of_coins_moves_popup_shown", "type","moves");
					RALVENIXFireBaseHelper.LogFireBaseEvent ("out_of_coins_moves_popup_shown", "story_name", "" + GameConstants.getStoryName() + " " + GameConstants.currentPlayingStoryPart);
					RALVENIXFireBaseHelper.LogFireBaseEvent ("out_of_coins_moves_popup_shown", "level", GameConstants.currentChapterNumber);
					RALVENIXFireBaseHelper.LogFireBaseEvent ("out_of_coins_moves_popup_shown", "balance", StoreConstants.totalMoves);
					RALVENIXFireBaseHelper.LogFireBaseEvent ("out_of_coins_moves_popup_shown", "item", "level");
				} else {
					StoreConstants.totalMoves--;
					// Flag 1 marks the move as spent and the reward as unpaid; ChapterEnd pays out
					// on that value.
					PlayerPrefs.SetInt ("S" + GameConstants.currentStoryNumber+ "P" + GameConstants.currentPlayingStoryPart + "C" + GameConstants.currentChapterNumber + "collected", 1);
					LoadingScreen.SetActive (true);
					GameplayEvents ();
				}
			}
		} else {
			ShowOfflinePopup ();
		}
	}

	public void ShowOfflinePopup(){
		offlinePopup.SetActive (true);
		GameConstants.turnedOnInternet = true;
		RALVENIXFireBaseHelper.LogFireBaseEvent ("graceplay_popup", "popup_show", "ok");
	}
	/// <summary>
	/// x is the chapter number across the story. Past the first part it selects part 2 and converts
	/// to the number within it: with 6 per part, x = 9 gives part 2 chapter 3. At or below 6 it
	/// selects part 1.
	/// </summary>
	public void PlayChapter(int x){
		int chaptersPerPart = DynamicConstants.storyChapters[GameConstants.currentStoryNumber-1] / DynamicConstants.storyParts[GameConstants.currentStoryNumber-1];
		if (x > chaptersPerPart) {
			GameConstants.currentPlayingStoryPart = 2;
			x -= chaptersPerPart;
		} else {
			GameConstants.currentPlayingStoryPart = 1;
		}
	
		// Sets the chapter directly and loads the story scene, skipping Play's move and offline
		// checks.
		GameConstants.currentChapterNumber = x;
		GameConstants.isUnlockedBuild = true;
		SceneManager.LoadScene ("Story" + GameConstants.currentStoryNumber);
	}

	public void Back(){
		SceneManager.LoadScene ("_StoriesSelection");
	}

	/// <summary>
	/// Counts the gameplay and logs start events; both paths in Play that let a chapter start call
	/// it after showing the loading screen.
	/// </summary>
	void GameplayEvents(){
		GameConstants.totalGameplays++;
		RALVENIXFireBaseHelper.LogFireBaseEvent ("gameplay", "gplay_count", GameConstants.totalGameplays);
		RALVENIXFireBaseHelper.LogFireBaseEvent ("screen", "start_screen", "" + GameConstants.getStoryName() + " " + GameConstants.currentPlayingStoryPart);
		RALVENIXFireBaseHelper.LogFireBaseEvent ("start_level", "story_name", "" + GameConstants.getStoryName() + " " + GameConstants.currentPlayingStoryPart);
		RALVENIXFireBaseHelper.LogFireBaseEvent ("start_level", "level", GameConstants.currentChapterNumber);
		RALVENIXFireBaseHelper.LogFireBaseEvent ("start_level", "opening_coin_balance", StoreConstants.totalCoins);
		RALVENIXFireBaseHelper.LogFireBaseEvent ("start_level", "opening_move_balance", StoreConstants.totalMoves);
		RALVENIXFireBaseHelper.LogFireBaseEvent ("start_level", "checkpoint_no", GameConstants.LastSavedScene);

	}}
