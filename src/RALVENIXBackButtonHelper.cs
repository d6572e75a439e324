/*
 * Handles the Android back key from one persistent object by polling Escape each frame and
 * applying the first matching rule. In order, it closes the store, closes the settings popup or
 * its language dialog, and then acts by active scene. Every branch returns, so one press causes at
 * most one action, and the order decides which wins when several states hold at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RALVENIXBackButtonHelper : MonoBehaviour
{

    static RALVENIXBackButtonHelper instance;

    // Use this for initialization
    void Awake()
	{
		if(instance)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
        {
             if(GameConstants.isStoreLoaded)
             {
                 StoreUIScript.storeUIScript.CloseStore();
                 return;
             }
             else if(!GameConstants.isStoreLoaded && GameConstants.isSettingsPopup)
             {
                // A FindObjectOfType result is not cached, so the settings UI is looked up again
                // for each call.
                if(FindObjectOfType<SettingsUIScript>().isLanguagePopupOn)
                {
                   FindObjectOfType<SettingsUIScript>().CancelLanguageChange();
                }
                else GameObject.Find("SettingsPopup").SetActive(false);
                return;
             }
             else if(SceneManager.GetActiveScene().name == "_StoriesSelection")
               {
                   // GameObject.Find only returns active objects, so each popup root stays active
                   // and shows or hides through its first child. With neither popup open the press
                   // returns to IntroScreen. Otherwise the previous-story popup is closed first,
                   // and for the permissions popup the back key counts as accepting.
                   if(!GameObject.Find("PermissionsPopup").transform.GetChild(0).gameObject.activeInHierarchy &&
                      !GameObject.Find("PlayPreviousStoryPopup").transform.GetChild(0).gameObject.activeInHierarchy)
                          SceneManager.LoadScene("IntroScreen");

                   if(GameObject.Find("PlayPreviousStoryPopup").transform.GetChild(0).gameObject.activeInHierarchy)
                       GameObject.Find("PlayPreviousStoryPopup").transform.GetChild(0).gameObject.SetActive(false);
                   else if(GameObject.Find("PermissionsPopup").transform.GetChild(0).gameObject.activeInHierarchy)
                       FindObjectOfType<RALVENIXPermissions>().Accept();
                   return;
               }
               else if(SceneManager.GetActiveScene().name.Contains("Story") && Pause.isPaused)
               {
                    // With the dress selection open, only the popup closes and the game stays
                    // paused. Otherwise closing it also resumes play.
                    if(DressSelectionIngame.isDressSelectionShowing)
                    {
                        GameObject.Find("Popups").transform.GetChild(0).gameObject.SetActive(false);
                    }
                    else
                    {
                        GameObject.Find("Popups").transform.GetChild(0).gameObject.SetActive(false);
                        Pause.isPaused = false;
                    }
                    return;
               }
               else if(SceneManager.GetActiveScene().name.Contains("Story") && !Pause.isPaused)
               {
                   GameObject.Find("Popups").transform.GetChild(0).gameObject.SetActive(true);
                   return;
               }

               else if(SceneManager.GetActiveScene().name == "ChapterStartScreen")
               {
                    SceneManager.LoadScene("_StoriesSelection");
                    return;
               }
         }
	}
}
