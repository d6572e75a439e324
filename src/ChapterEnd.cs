/*
 * Runs the chapter end screen: on enable it calls SaveScript's DeleteSaves, and Start pays the
 * chapter's coin reward through a PlayerPrefs flag that ChapterPlay sets to 1 when a move is spent
 * to play the chapter, then logs end_level analytics. After paying, the flag is set to 2, so later
 * visits to the same chapter pay nothing. The button handlers move the player on: Continue and
 * Home advance currentChapterNumber within the current part and load the next scene, and Replay
 * reloads the start screen. The other handlers open the store additively, show a rewarded video,
 * open a rating page or rotate a promo banner. Every chapters-per-part figure is the story's
 * chapter total divided by its part count, using integer division.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChapterEnd : MonoBehaviour {

	public Text CoinsRewardAmount;
	public Text VideoRewardAmount;
	public Button YoYo;
	RawImage yoyoImage;
	/// <summary>
	/// Promo sprites and the URLs they open are matched by index, so YoYoLinks needs at least as
	/// many entries as YoYoImages.
	/// </summary>
	public Sprite[] YoYoImages;
	public string[] YoYoLinks;
	/// <summary>
	/// Reward panels; both are hidden by Start when the chapter's reward was already claimed.
	/// </summary>
	public GameObject earnedCoins,watchVideo;

	/// <summary>
	/// Runs every time the object is enabled, which Unity does before Start on first activation.
	/// </summary>
	void OnEnable(){
		SaveScript.instance.DeleteSaves ();
	}

	// Use this for initialization
	void Start () {
		// The amounts are filled in whether or not they get paid; when nothing is paid, the
		// earnedCoins and watchVideo objects are hidden below instead.
		CoinsRewardAmount.text = DynamicConstants.levelEndCoinsAwarded.ToString ();
		VideoRewardAmount.text = DynamicConstants.levelEndCoinsVideo.ToString ();
			RALVENIXFireBaseHelper.LogFireBaseEvent ("screen", "end_screen", "" + GameConstants.getStoryName() + " " + GameConstants.currentPlayingStoryPart);
			// The key has the form S<story>P<part>C<chapter>collected, e.g. story 3 part 2 chapter
			// 4 gives S3P2C4collected. Value 1 means ChapterPlay spent a move and the reward is
			// still unpaid; 2 means it was paid.
			if (PlayerPrefs.HasKey ("S" + GameConstants.currentStoryNumber+ "P" + GameConstants.currentPlayingStoryPart +"C" + GameConstants.currentChapterNumber +"collected")) {
				// Value 1: pay the reward now and move the flag to 2, so replaying this chapter
				// earns nothing more.
				if (PlayerPrefs.GetInt ("S" + GameConstants.currentStoryNumber+ "P" + GameConstants.currentPlayingStoryPart + "C" + GameConstants.currentChapterNumber + "collected") == 1) {
					PlayerPrefs.SetInt ("S" + GameConstants.currentStoryNumber+ "P" + GameConstants.currentPlayingStoryPart + "C" + GameConstants.currentChapterNumber + "collected", 2);
					StoreConstants.totalCoins = StoreConstants.totalCoins + DynamicConstants.levelEndCoinsAwarded;
					StoreConstants.earnedCoins = StoreConstants.earnedCoins + DynamicConstants.levelEndCoinsAwarded;
					RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "story_name", "" + GameConstants.getStoryName() + " " + GameConstants.currentPlayingStoryPart);
					RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "level", GameConstants.currentChapterNumber);
					// Balances are logged after the reward is added, so they include it.
					RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "closing_coin_balance", StoreConstants.totalCoins);
					RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "closing_move_balance", StoreConstants.totalMoves);
					RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "coins_earned", DynamicConstants.levelEndCoinsAwarded);

					// Integer division with 1-based story numbers, hence the -1; with 12 chapters
					// in 2 parts this is 6, and reaching chapter 6 marks the part complete.
					int chaptersPerPart = DynamicConstants.storyChapters[GameConstants.currentStoryNumber-1] / DynamicConstants.storyParts[GameConstants.currentStoryNumber-1];
					if( GameConstants.currentChapterNumber == chaptersPerPart){			//	if last chapter of Part
						GameConstants.isStoryPartCompleted =true;				//	complete story part  
					}
				} else {
					// Any other stored value means the reward was already paid, so zero coins are
					// logged and both reward panels are hidden.
					RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "story_name", "" + GameConstants.getStoryName() + " " + GameConstants.currentPlayingStoryPart);
					RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "level", GameConstants.currentChapterNumber);
					RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "closing_coin_balance", StoreConstants.totalCoins);
					RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "closing_move_balance", StoreConstants.totalMoves);
					RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "coins_earned", 0);

					earnedCoins.SetActive (false);
					watchVideo.SetActive (false);
				}
			} else {
				// With no key at all, the reward is paid and marked the same way as for value 1.
				PlayerPrefs.SetInt ("S" + GameConstants.currentStoryNumber+ "P" + GameConstants.currentPlayingStoryPart+ "C" + GameConstants.currentChapterNumber + "collected", 2);
				StoreConstants.totalCoins = StoreConstants.totalCoins + DynamicConstants.levelEndCoinsAwarded;
				StoreConstants.earnedCoins = StoreConstants.earnedCoins + DynamicConstants.levelEndCoinsAwarded;
				RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "story_name", "" + GameConstants.getStoryName() + " " + GameConstants.currentPlayingStoryPart);
				RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "level", GameConstants.currentChapterNumber);
				RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "closing_coin_balance", StoreConstants.totalCoins);
				RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "closing_move_balance", StoreConstants.totalMoves);
				RALVENIXFireBaseHelper.LogFireBaseEvent ("end_level", "coins_earned", DynamicConstants.levelEndCoinsAwarded);

				int chaptersPerPart = DynamicConstants.storyChapters[GameConstants.currentStoryNumber-1] / DynamicConstants.storyParts[GameConstants.currentStoryNumber-1];
				if( GameConstants.currentChapterNumber == chaptersPerPart){		//	if last chapter
					GameConstants.isStoryPartCompleted =true;			//	complete story part  
				}
			}
	}

	public void Continue(){
		int chaptersPerPart = DynamicConstants.storyChapters[GameConstants.currentStoryNumber-1] / DynamicConstants.storyParts[GameConstants.currentStoryNumber-1];
		bool isLastChapterOfPart = false;
		// currentChapterNumber counts within the part, from 1 to chaptersPerPart. It is advanced
		// only below the part's last chapter.
		if (GameConstants.currentChapterNumber < chaptersPerPart) {
			GameConstants.currentChapterNumber++;
		}else{
			isLastChapterOfPart = true;
		}
		// In multi-part stories, the part's last chapter returns to story selection and any other
		// chapter opens the start screen for the chapter just advanced to; parts 1 and 2 take the
		// same routes.
		if (DynamicConstants.storyParts[GameConstants.currentStoryNumber - 1] > 1) {
			if (GameConstants.currentPlayingStoryPart == 1) {
				if(isLastChapterOfPart == true){
					SceneManager.LoadScene ("_StoriesSelection");	
				}else{
					SceneManager.LoadScene ("ChapterStartScreen");	
				}
			} else {
				if(isLastChapterOfPart == true){
					SceneManager.LoadScene ("_StoriesSelection");	
				}else{
					SceneManager.LoadScene ("ChapterStartScreen");	
				}
			}
		} else {
			// Single-part stories always reload the start screen; at the last chapter the number
			// was not advanced, so that chapter is shown again.
			SceneManager.LoadScene ("ChapterStartScreen");	
		}
	}

	public void Replay(){
		// isRestart stays in PlayerPrefs for the next scene to read, and the chapter number is
		// left unchanged so the same chapter restarts.
		PlayerPrefs.SetInt ("isRestart", 1);
		RALVENIXFireBaseHelper.LogFireBaseEvent ("replay_level", "" + GameConstants.getStoryName() + "_" + GameConstants.currentPlayingStoryPart + "_" + GameConstants.currentChapterNumber, "end_screen");
		SceneManager.LoadScene ("ChapterStartScreen");
	}
	public void Home(){
		// Advances the chapter the same way Continue does, so a later start resumes at the next
		// chapter, but it always goes to story selection.
		int chaptersPerPart = DynamicConstants.storyChapters[GameConstants.currentStoryNumber-1] / DynamicConstants.storyParts[GameConstants.currentStoryNumber-1];
		if (GameConstants.currentChapterNumber < chaptersPerPart) {
			GameConstants.currentChapterNumber++;
		}
		SceneManager.LoadScene ("_StoriesSelection");
	}

	public void OnRateUs () {
		Application.OpenURL ("market://details?id=com.ralnovan.decisions");
		RALVENIXFireBaseHelper.LogFireBaseEvent("rateus","tap","tap");
	}

	/// <summary>
	/// Each call shows the next promo in rotation, keeping the index in yoyodisplayed and wrapping
	/// at YoYoImages.Length: with 3 images, a stored 2 becomes 3 and wraps to 0. The very first
	/// call stores and shows index 0.
	/// </summary>
	public void ShowYoYo(){
			if (PlayerPrefs.HasKey("yoyodisplayed")){
				int display = PlayerPrefs.GetInt ("yoyodisplayed");
				display += 1;
				if (display >= YoYoImages.Length) {
					display = 0;
				}
				PlayerPrefs.SetInt ("yoyodisplayed", display);
				PlayerPrefs.Save ();
				YoYo.GetComponent<Image> ().sprite = YoYoImages [display];
				// The handler captures display, so a click opens the link for the image just shown
				// and logs where the player was.
				YoYo.onClick.AddListener (delegate {
					Application.OpenURL(YoYoLinks[display]);
					RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked","story_name","" + GameConstants.getStoryName() + " " + GameConstants.currentPlayingStoryPart);
					RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked","level",GameConstants.currentChapterNumber);
					RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked","image_url",YoYoLinks[display]);
					RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked","days_since_install",GameConstants.daysSinceInstall);
					RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked","session",GameConstants.sessionCount);
				});
			}else{
				PlayerPrefs.SetInt ("yoyodisplayed", 0);
				PlayerPrefs.Save ();
				YoYo.GetComponent<Image> ().sprite = YoYoImages [0];
				YoYo.onClick.AddListener (delegate {
					Application.OpenURL(YoYoLinks[0]);
					RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked","story_name","" + GameConstants.getStoryName() + " " + GameConstants.currentPlayingStoryPart);
					RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked","level",GameConstants.currentChapterNumber);
					RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked","image_url",YoYoLinks[0]);
					RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked","days_since_install",GameConstants.daysSinceInstall);
					RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked","session",GameConstants.sessionCount);
				});
			}
	}

	public void OnAddMoves(){
		// showStore tells the store which tab to open; loading the store additively keeps this
		// screen underneath it.
		StoreUIScript.showStore = "moves";
		GameConstants.isStoreLoaded = true;
		SceneManager.LoadScene ("Store", LoadSceneMode.Additive);
	}
	public void OnAddCoins(){
		StoreUIScript.showStore = "coins";
		GameConstants.isStoreLoaded = true;
		SceneManager.LoadScene ("Store", LoadSceneMode.Additive);
	}
	public void OnWatchVideoMoreCoins(){
		// Requests a rewarded video with the end-screen placement and this screen's label.
		RALVENIXAdHelper.ShowRewardedVideo (GameConstants.RVP_EndScreenReward,"ChapterEndScreen");
	}
}
