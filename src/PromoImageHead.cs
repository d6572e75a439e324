/*
 * Shows one promo slot's image in a child RawImage and, when tapped, opens that slot's
 * click-through link and logs analytics events. Start shows any texture already cached in the
 * static promo fields. Update waits for the shared URL-load flag, then copies the downloaded
 * texture into the image and back into the cache, once per instance. The inspector flags pick the
 * slot, and the first true flag in the order 1, 2, 3 wins. OpenURL checks reachability first, then
 * chooses between the downloaded click URLs and fixed store links, or shows a native alert when
 * offline.
 */
using Prime31;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PromoImageHead : MonoBehaviour
{
   
    public GameObject yoyoObject;

    /// <summary>
    /// Set in Start to the first RawImage on this object or its children; every later method
    /// assumes it is non-null.
    /// </summary>
    private RawImage yoyoImage;

    /// <summary>
    /// Slot selectors, checked in the order 1, 2, 3, so enabling several behaves like the
    /// lowest-numbered one.
    /// </summary>
    public bool isPromo1;
    public bool isPromo2;
    public bool isPromo3;

    /// <summary>
    /// A banner hides its grandparent in Start and has no texture branch in Update.
    /// </summary>
    public bool isBanner;
    /// <summary>
    /// Latched true the first time Update sees the load flag; nothing here sets it back to false.
    /// </summary>
    private bool bHasNewTexture;

    public string clickUrl = string.Empty;

    /// <summary>
    /// Guards the texture swap in Update so it runs only once for the lifetime of this component.
    /// </summary>
    private bool imageChanged;
    private bool externalLinkclicked;


    void Start()
    {

        yoyoImage = this.gameObject.transform.GetComponentInChildren<RawImage>();

        if (isBanner)
        {
            // Requires a parent and a grandparent. Deactivating the grandparent also makes this
            // object inactive in the hierarchy, so its Update stops running.
            transform.parent.parent.gameObject.SetActive(false);
        }

        // Each condition needs both the flag and its cached texture. With isPromo2 set and
        // promoTex2 still null, no branch assigns, and the image is hidden below.
        if(DynamicRALVENIXValues.promoTex1 != null && isPromo1)
        {
            yoyoImage.texture = DynamicRALVENIXValues.promoTex1;
        }
        else if(DynamicRALVENIXValues.promoTex2 != null && isPromo2)
        {
            yoyoImage.texture = DynamicRALVENIXValues.promoTex2;
        }
        else if (DynamicRALVENIXValues.promoTex3 != null && isPromo3)
        {
            yoyoImage.texture = DynamicRALVENIXValues.promoTex3;
        }

        // Hides the visual when no cached texture was applied, so an empty RawImage is never
        // shown.
        if (yoyoImage.texture == null)
        {
            yoyoObject.SetActive(false);
        }
    }

    void Update()
    {
        if(DynamicRALVENIXValues.bUrlLoad)
        {
            bHasNewTexture = true;
        }

        // Runs on the first frame the load flag is set. Later frames skip this because
        // imageChanged is true.
        if (bHasNewTexture && !imageChanged)
        {

            if (DynamicRALVENIXValues.bUrlLoad && isPromo1)
            {
                yoyoImage.texture = DynamicRALVENIXValues.promoURL1.texture;
                // Writes the downloaded texture back to the cache so that later instances can show
                // it straight away in Start.
                DynamicRALVENIXValues.promoTex1 = yoyoImage.texture;
            }
            else if (DynamicRALVENIXValues.bUrlLoad && isPromo2)
            {
                yoyoImage.texture = DynamicRALVENIXValues.promoURL2.texture;
                DynamicRALVENIXValues.promoTex2 = yoyoImage.texture;
            }
            else if (DynamicRALVENIXValues.bUrlLoad && isPromo3)
            {
                yoyoImage.texture = DynamicRALVENIXValues.promoURL3.texture;
                DynamicRALVENIXValues.promoTex3 = yoyoImage.texture;
            }

            else
            {

                // No slot flag is set, as for a banner, so the image object is hidden.
                yoyoObject.gameObject.SetActive(false);

            }

            if (yoyoImage.texture == null)
            {
                yoyoObject.SetActive(false);
            }

            // Set even when the object was hidden, so a texture arriving later is not retried.
            imageChanged = true;
        }
    }

    /// <summary>
    /// Assigns slot 1 or 2 from the downloaded URLs, then yields the two URL objects in turn when
    /// run as a coroutine.
    /// </summary>
    IEnumerator LoadImages()
    {
        print("here");

        if (DynamicRALVENIXValues.bUrlLoad && isPromo1)
        {
            yoyoImage.texture = DynamicRALVENIXValues.promoURL1.texture;
        }
        else if (DynamicRALVENIXValues.bUrlLoad && isPromo2)
        {
            yoyoImage.texture = DynamicRALVENIXValues.promoURL2.texture;
        }

        yield return DynamicRALVENIXValues.promoURL1;
        yield return DynamicRALVENIXValues.promoURL2;

        print("there");
    }
    public void OpenURL()
    {
        Debug.Log(DynamicRALVENIXValues.bUrlLoad);

        // Offline taps show only the native alert and log nothing.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

            // The load flag chooses between the downloaded click URLs and the fixed fallback store
            // links.
            if (DynamicRALVENIXValues.bUrlLoad)
            {

                if (isPromo1)
                {
                    Debug.Log(DynamicRALVENIXValues.promoURL1.ToString());
                    Application.OpenURL(DynamicRALVENIXValues.clickURL1.ToString());
                    // Sends four separate events with the same name, each carrying one parameter.
                    RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "image_url", DynamicRALVENIXValues.promoURL1.url);
                    RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "slot", 1);
                    RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "days_since_install", GameConstants.daysSinceInstall);
                    RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "session", GameConstants.sessionCount);
                }

                else if (isPromo2)
                {

                    Application.OpenURL(DynamicRALVENIXValues.clickURL2.ToString());
                    RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "image_url", DynamicRALVENIXValues.promoURL2.url);
                    RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "slot", 2);
                    RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "days_since_install", GameConstants.daysSinceInstall);
                    RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "session", GameConstants.sessionCount);
                }

                else if (isPromo3)
                {

                    Application.OpenURL(DynamicRALVENIXValues.clickURL3.ToString());
                    RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "image_url", DynamicRALVENIXValues.promoURL3.url);
                    RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "slot", 3);
                    RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "days_since_install", GameConstants.daysSinceInstall);
                    RALVENIXFireBaseHelper.LogFireBaseEvent("promo_clicked", "session", GameConstants.sessionCount);
                }

                else if (isBanner && Application.internetReachability != NetworkReachability.NotReachable)
                {
                }

            }

            else
            {
                // The fallback has links only for slots 1 and 2, so a tap on slot 3 or a banner
                // does nothing.
                if (isPromo1)
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.ralnovan.friendsforever&referrer=utm_source%3Dalso_play%26utm_campaign%3DFF_in_decisions");
                }
                else if (isPromo2)
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.ralnovan.friendsforeverindianstories&referrer=utm_source%3Dalso_play%26utm_campaign%3DFFI_in_decisions");
                }
                else if (isPromo3)
                {
                }
                else if (isBanner)
                {
                }
            }
        }

        else
        {
            Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
        }
    }

    private void OnEnable()
    {
        // Starts each enable as not clicked, whatever the focus state was before.
        externalLinkclicked = false;
    }

    private void OnApplicationFocus(bool focus)
    {
        // Losing focus, for example when the external browser opens, marks the link as clicked.
        // Regaining focus clears it.
        if(!focus)
        {
            externalLinkclicked = true;
        }
        else
        {
            externalLinkclicked = false;
        }
    }


}
