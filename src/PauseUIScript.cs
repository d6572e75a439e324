/*
 * Runs the in-game pause menu, which marks the game as paused through Pause.isPaused and labels
 * itself with the current story's full name. Its buttons open settings, resume, replay the story
 * scene or return to story selection. The buttons that leave clear shared flags before loading a
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseUIScript : MonoBehaviour
{
    public Text StoryName;
    public GameObject settingsPopup;
    void OnEnable()
    {
        // Enabling the menu pauses the game. Resume, Replay and Home clear the flag; disabling
        // does not. Replay and Home also leave a dress selection that was showing.
        Pause.isPaused = true;
        StoryName.text = GameConstants.getFullStoryName(GameConstants.currentStoryNumber);
    }	
    
    void OnDisable()
    {
     
	}

    public void Settings()
    {
        settingsPopup.SetActive(true);
    }
    
    public void Home()
    {
		Pause.isPaused = false;
		DressSelectionIngame.isDressSelectionShowing = false;
		// The interstitial check runs before the selection scene loads.
		RALVENIXAdHelper.instance.CheckForInterstitial();
        SceneManager.LoadScene("_StoriesSelection");
       
    }
    
    public void Replay()
    {
        // The isRestart pref is written before the reload, and story 4 reloads scene "Story4".
        PlayerPrefs.SetInt("isRestart", 1);
        Pause.isPaused = false;
        DressSelectionIngame.isDressSelectionShowing = false;
        SceneManager.LoadScene("Story" + GameConstants.currentStoryNumber);
        // Logged as a replay from the pause menu, then as a fresh level start with the current
        // balances and checkpoint.
        RALVENIXFireBaseHelper.LogFireBaseEvent("replay_level", GameConstants.getStoryName() + " " + GameConstants.currentPlayingStoryPart, "pause");
        RALVENIXFireBaseHelper.LogFireBaseEvent("start_level", "story_name", GameConstants.getStoryName() + " " + GameConstants.currentPlayingStoryPart);
        RALVENIXFireBaseHelper.LogFireBaseEvent("start_level", "level", GameConstants.currentChapterNumber);
        RALVENIXFireBaseHelper.LogFireBaseEvent("start_level", "opening_coin_balance", StoreConstants.totalCoins);
        RALVENIXFireBaseHelper.LogFireBaseEvent("start_level", "opening_move_balance", StoreConstants.totalMoves);
        RALVENIXFireBaseHelper.LogFireBaseEvent("start_level", "checkpoint_no", GameConstants.LastSavedScene);
    }
    
    public void Resume()
    {
        // While a dress selection is still showing, the menu hides but the game stays paused
        // behind the selection.
        if (!DressSelectionIngame.isDressSelectionShowing)
        {
            Pause.isPaused = false;
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
