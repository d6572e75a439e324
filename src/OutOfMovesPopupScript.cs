/*
 * Mirrors the coin popup for moves. It fills the move label on enable, offers a rewarded video or
 * the moves store, and logs each action to Firebase under the shared popup event name with type
 * moves, closing included.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OutOfMovesPopupScript : MonoBehaviour
{
    void OnEnable()
    {
        Scene scene = SceneManager.GetActiveScene();
        // Here the in-game match is on "chapter" rather than "story", and other scenes leave the
        // label unchanged.
        if (scene.name == "Store")
        {
            GameObject.Find("MoveValue").GetComponent<Text>().text = StoreConstants.MovePack_Free.ToString();
        }
        else if (scene.name.ToLower().Contains("chapter"))
        {
            GameObject.Find("MoveValue").GetComponent<Text>().text = StoreConstants.Rewarded_Moves.ToString();

        }
    }
   

    public void WatchAVideo()
    {
        RALVENIXAdHelper.ShowRewardedVideo(GameConstants.RVP_InGameMoves, "Story");
        OutOfMoveEvents("watch_video");
    }

    public void OpenStore()
    {
		StoreUIScript.showStore = "moves";
        GameConstants.isStoreLoaded = true;
        // LoadScene finishes in the next frame, so the source set just after it is already in
        // place when the store scene starts.
        SceneManager.LoadScene("Store", LoadSceneMode.Additive);

        OutOfMoveEvents("buy");
        RALVENIXFireBaseHelper.LogFireBaseEvent("open_store_moves", "source", "out_of_moves_popup");
        StoreScript.IAP_Source = "out_of_moves_popup";

    }
    void OnDisable()
    {
        // Logged on every disable, whatever hid the popup.
        OutOfMoveEvents("close");
    }
    void OutOfMoveEvents(string action)
    {
        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_action", "type", "moves");
        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_action", "action", action);
        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_action", "story_name", GameConstants.getStoryName() + " " + GameConstants.currentPlayingStoryPart);
        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_action", "level", GameConstants.currentChapterNumber);
    }
}
