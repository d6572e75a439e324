/*
 * Runs the story selection screen. When enabled, it finds the hidden first child of the update
 * popup object. On start, it may show that popup, shows the first banner and starts cycling
 * banners every five seconds. Its button handlers either set static values read by the store code
 * and load the Store scene on top of this one, or open external store pages and log analytics
 * events, or hide the update popup. OnEnable runs before Start, which is required because
 * updateCheck uses updatePopup.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
using UnityEngine.UI;

public class StorySelectionUIScript : MonoBehaviour {

	public Image bannerImage;
	public Sprite[] bannerImages;

	GameObject updatePopup;

	/// <summary>
	/// Advanced before use, so the first tick at time zero moves to index 1 while Start has already
	/// shown index 0.
	/// </summary>
	int currentdisplayImage;

	YieldInstruction fadeInstruction = new YieldInstruction();

	private void OnEnable()
	{
		updatePopup = GameObject.Find("UpdatePopup").transform.GetChild(0).gameObject;
    }

    void Start()
		{
			updateCheck();
			bannerImage.sprite = bannerImages[0];
			SwitchImage();
		}

		public void SwitchImage()
		{
			// Calls StartSwitching at once, then again every five seconds.
			InvokeRepeating("StartSwitching",0f,5f);
		}

	   void StartSwitching()
		{
			currentdisplayImage++;
			// Wraps around: with three banners the index runs 1, 2, 0, 1.
			if(currentdisplayImage >= bannerImages.Length)

			{
				currentdisplayImage = 0;
			}
			for(int i = 0; i < bannerImages.Length; i++)
			{
				if(i == currentdisplayImage)
				{
					// A null slot starts no fade, so the previous banner stays shown for that
					// cycle.
					if(bannerImages[i]!=null)
					StartCoroutine(FadeOutandIn(i));
					break;
				}
			}
		}

		IEnumerator FadeOutandIn(int i)
		{
		// Waiting 4.9 seconds places each swap just before the next five-second tick: the tick at
		// 0 shows index 1 at 4.9 seconds.
		yield return new WaitForSeconds(4.9f);
		bannerImage.sprite = bannerImages[i];

    }

    public void OnAchievements()
    {
    }

    public void OnAddMoves()
	{
		StoreUIScript.showStore = "moves";
        GameConstants.isStoreLoaded = true;
        SceneManager.LoadScene("Store", LoadSceneMode.Additive);
        RALVENIXFireBaseHelper.LogFireBaseEvent("open_store_moves", "source", "home_screen");
        StoreScript.IAP_Source = "home_screen";
    }

	public void OnAddCoins()
	{
        StoreUIScript.showStore = "coins";
        GameConstants.isStoreLoaded = true;
        RALVENIXFireBaseHelper.LogFireBaseEvent("open_store_coins", "source", "home_screen");
        StoreScript.IAP_Source = "home_screen";
        SceneManager.LoadScene("Store", LoadSceneMode.Additive);
    }


    public void OnAlsoPlay1(){
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ralnovan.friendsforever");
		RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "image_url", "https://play.google.com/store/apps/details?id=com.ralnovan.friendsforever");
		// Each parameter goes out as a separate "promo_clicked" event, so one click logs four
		// events.
		RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "slot", 1);
        RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "days_since_install", GameConstants.daysSinceInstall);
        RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "session", GameConstants.sessionCount);
    }

	public void OnAlsoPlay2(){
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ralnovan.friendsforeverindianstories");
        RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "image_url", "https://play.google.com/store/apps/details?id=com.ralnovan.friendsforeverindianstories");
        RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "slot", 2);
        RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "days_since_install", GameConstants.daysSinceInstall);
        RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "session", GameConstants.sessionCount);
    }

    void updateCheck()
	{
		// Clearing the session flag limits the popup to one showing per session.
		if(DynamicConstants.CurrentGameVersion < DynamicConstants.UpdatedGameVersion && GameConstants.newSessionForUpdate)
		{
				GameConstants.newSessionForUpdate = false;
				updatePopup.SetActive(true);
				// The stored counter for the current version goes 0, 1, 2 over the first showings.
				// On a later showing it is above 1, so the current version is raised to the
				// updated one and this check fails while that value holds.
				if(PlayerPrefs.GetInt("UpdateCounter"+DynamicConstants.CurrentGameVersion, 0) > 1){
				 DynamicConstants.CurrentGameVersion = DynamicConstants.UpdatedGameVersion;
				}
				else{
					PlayerPrefs.SetInt("UpdateCounter"+DynamicConstants.CurrentGameVersion,
					PlayerPrefs.GetInt("UpdateCounter"+DynamicConstants.CurrentGameVersion,0) + 1);
				}
			}


	}

	public void updateLaterHandler()
	{
		updatePopup.SetActive(false);

	}

    public void updateNowHandler()
    {
		// Without a connection the popup stays open and nothing is opened.
		if (GameConstants.isNetConnected())
		{
            updatePopup.SetActive(false);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.ralnovan.decisions&referrer=utm_source%3Dingame_update");          
		}
    }

}
