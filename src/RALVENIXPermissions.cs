/*
 * Drives the location permission and ad consent flow, starting on Start, where a custom popup may
 * be shown. Accepting it, from the popup or the back key, records the choice, grants IronSource
 * consent and schedules both the MoPub consent dialog and the native Android permission request.
 * The popup's links log their taps and open policy pages when online.
 */
using UnityEngine;
using Prime31;

public class RALVENIXPermissions : MonoBehaviour {
   
    public GameObject permissionsPopup;
	// Use this for initialization

	void Start () 
	{
		askForPermissionExplicit ();
	}

    public void askForPermissionExplicit()
    {
        // AskLocationPermission sets the flag and this method then clears it. Each time other code
        // sets the flag, one check runs, and later calls do nothing.
        if (GameConstants.isShowingLocationPermission)
        {
            AskLocationPermission();
            GameConstants.isShowingLocationPermission = false;
        }
    }

    void AskLocationPermission()
    {
        GameConstants.isShowingLocationPermission = true;
        var permission = new string[]{ "android.permission.ACCESS_COARSE_LOCATION" };

        // The custom popup shows only when the permission is missing, no askLocationPermission
        // preference exists and Android gives no rationale. The next two branches together request
        // directly whenever the permission is missing and a rationale is due, whatever
        // GameConstants.askLocationPermission holds.
        if (!EtceteraAndroid.checkSelfPermission(permission[0]) && 
            !P31Prefs.hasKey("askLocationPermission") &&
            !EtceteraAndroid.shouldShowRequestPermissionRationale(permission[0]))
        {
            RALVENIXFireBaseHelper.LogFireBaseEvent("gdpr_popup_shown", "shown", "shown");
            permissionsPopup.SetActive(true);
        }
        else if (!EtceteraAndroid.checkSelfPermission(permission[0]) && 
                 GameConstants.askLocationPermission && 
                 EtceteraAndroid.shouldShowRequestPermissionRationale(permission[0]))
        {
            RequestPermission();    
        }
        else if (!EtceteraAndroid.checkSelfPermission(permission[0]) &&
                 !GameConstants.askLocationPermission &&
                 EtceteraAndroid.shouldShowRequestPermissionRationale(permission[0]))
        {
            RequestPermission();    
        }
    }

    public void Accept()
    {
        GameConstants.askLocationPermission = true;
        RALVENIXFireBaseHelper.LogFireBaseEvent("gdpr_popup", "accept", "tap");
        RequestPermission();
    }

    public void RequestPermission()
    {
        permissionsPopup.SetActive(false);
        // Invoke calls these methods by name, so renaming them stops the calls. The MoPub dialog
        // is due after 0.5 s, before the native request at 1 s.
        Invoke ("ShowNativePermissionPopup", 1f);
        IronSource.Agent.setConsent(true);
        Invoke("ShowMoPubPermissionPopup",0.5f);
    }

    public void ShowMoPubPermissionPopup()
    {
        if (MoPubAndroid.IsSdkInitialized)
        {
            if (MoPubAndroid.CurrentConsentStatus == MoPubAndroid.Consent.Status.Unknown)
            { 
                // The dialog opens only when the SDK is ready, consent is still unknown and GDPR
                // applicability is known to be true.
                if(MoPubAndroid.IsGdprApplicable!=null)
                {
                    if (MoPubAndroid.IsGdprApplicable.Value)
                    {
                        MoPubAndroid.ShowConsentDialog();
                    }
                }
            }
        }
    }
    public void ShowNativePermissionPopup()
    {
        EtceteraAndroid.requestPermissions(new string[] { "android.permission.ACCESS_COARSE_LOCATION" }, 575757);
    }

    public void OnTermsOfService()
    {
        RALVENIXFireBaseHelper.LogFireBaseEvent("gdpr_popup", "terms_of_service", "tap");
        if (GameConstants.isNetConnected())
        {
            Application.OpenURL("http://www.ralnovan.example/corporate/terms-of-service.asp");
        }
    }

    public void OnPrivacyPolicy()
    {
        RALVENIXFireBaseHelper.LogFireBaseEvent("gdpr_popup", "privacy_policy", "tap");
        if (GameConstants.isNetConnected())
        {
            Application.OpenURL("http://www.ralnovan.example/corporate/privacy-policy.asp");
        }
    }

}
