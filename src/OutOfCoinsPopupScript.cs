/*
 * Drives the out-of-coins popup. It fills its coin label on enable, offers a rewarded video or the
 * coin store, and logs every action to Firebase, closing included.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OutOfCoinsPopupScript : MonoBehaviour
{
    void OnEnable()
    { 
        Scene scene = SceneManager.GetActiveScene();
        // The exact name "Store" shows the free coin pack, and any scene whose lower-case name
        // contains "story" shows the rewarded amount. Other scenes leave the label as it was.
        if (scene.name == "Store")
        {
            GameObject.Find("CoinValue").GetComponent<Text>().text = StoreConstants.CoinPack_Free.ToString();
        }
        else if (scene.name.ToLower().Contains("story"))
        {
            GameObject.Find("CoinValue").GetComponent<Text>().text = StoreConstants.Rewarded_Coins.ToString();
        }
    }
  
    public void WatchAVideo()
    {
        RALVENIXAdHelper.ShowRewardedVideo(GameConstants.RVP_InGameCoins, "Story");
        OutOfCoinEvents("watch_video");
    }

    public void OpenStore()
    {
        StoreUIScript.showStore = "coins";

        GameConstants.isStoreLoaded=true;
       
        OutOfCoinEvents("buy");

        RALVENIXFireBaseHelper.LogFireBaseEvent("open_store_coins", "source", "out_of_coins_popup");
        StoreScript.IAP_Source = "out_of_coins_popup";
        // The additive load keeps the current scene underneath the store.
        SceneManager.LoadScene("Store", LoadSceneMode.Additive);
    }
    void OnDisable()
    {
        // Logged on every disable, whatever hid the popup.
        OutOfCoinEvents("close");
    }
    void OutOfCoinEvents(string action)
    {
        // Four separate events share one name, and each carries one parameter.
        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_action", "type", "coins");
        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_action", "action", action);
        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_action", "story_name", GameConstants.getStoryName() + " " + GameConstants.currentPlayingStoryPart);
        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_action", "level", GameConstants.currentChapterNumber);
    }
}
