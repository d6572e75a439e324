/*
 * Keeps one persistent object that registers the device with Google Cloud Messaging, posts the
 * registration id to a push server and reacts to incoming notifications. Start asks for
 * registration, and the success event builds a query string into regURL and starts a coroutine
 * that sends it. The notification event may open a URL carried in the payload.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using Prime31;

public class G2WPNSAndroid : MonoBehaviour
{
	static G2WPNSAndroid instance;

    private string pnsID = "YOUR_PNS_APP_ID";
	private const string host = "androidpns.ralnovan.example/android_devices/add";
	private string regURL;
	private const string pnsEnvironment = "production";
	private const string pnsAppVersion = "1.0";
	private string message = string.Empty;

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

    void Start ()
	{
		GoogleCloudMessaging.checkForNotifications();
		GoogleCloudMessaging.register("YOUR_GCM_SENDER_ID");
	}
    

	void OnEnable()
	{
		GoogleCloudMessagingManager.registrationSucceededEvent += onRegistrationReceived;
		GoogleCloudMessagingManager.notificationReceivedEvent += onNotificationReceived;
		GoogleCloudMessagingManager.registrationFailedEvent += onRegFailed;

	}

	void OnDisable()
	{
		GoogleCloudMessagingManager.notificationReceivedEvent -= onNotificationReceived;
		GoogleCloudMessagingManager.registrationSucceededEvent -= onRegistrationReceived;
		GoogleCloudMessagingManager.registrationFailedEvent -= onRegFailed;
	}

    void OnApplicationFocus(bool focus)
    {
        if (!focus )
        {
           // Removed first, so each handler stays subscribed once however often focus is lost.
           GoogleCloudMessagingManager.registrationSucceededEvent -= onRegistrationReceived;
           GoogleCloudMessagingManager.notificationReceivedEvent -= onNotificationReceived;
           GoogleCloudMessagingManager.registrationFailedEvent -= onRegFailed;
           GoogleCloudMessagingManager.registrationSucceededEvent += onRegistrationReceived;
           GoogleCloudMessagingManager.notificationReceivedEvent += onNotificationReceived;
           GoogleCloudMessagingManager.registrationFailedEvent += onRegFailed;
           Debug.Log("On App Focus PNS");
        }
    }
	
	void onNotificationReceived( Dictionary<string, object> jsonDict )
	{
		Debug.Log("JSONDict: " + jsonDict.ToString());

		// The payload must contain badge, message and open_url, and badge must parse as an
		// integer. Otherwise the dictionary indexer or Int32.Parse throws and the URL step is
		// skipped.
		int badge = Int32.Parse(jsonDict["badge"].ToString());
		message = jsonDict["message"].ToString();
		string url = jsonDict["open_url"].ToString();
		Debug.Log ("Badge: " + badge + " URL: " + url);

		// Once isPNSURLOpened is set, no later notification opens its URL, because this handler
		// never clears the flag.
		if(!string.IsNullOrEmpty(url) && !GameConstants.isPNSURLOpened)
		{
            GameConstants.isPNSURLOpened = true;
            Application.OpenURL(url);
		}

		badge = 0;
        url = string.Empty;
	}

	void onRegistrationReceived (string regID)
	{
		Debug.Log("Registration Recieved " + regID);

		// Builds a query like ?registration_id=R&app_id=A&app_version=1.0&apns_env=production,
		// with each value URL-escaped.
		var sbUrl = new StringBuilder();
		sbUrl.AppendFormat("?registration_id={0}", WWW.EscapeURL(regID));
		sbUrl.AppendFormat("&app_id={0}", WWW.EscapeURL(pnsID));
		sbUrl.AppendFormat("&app_version={0}", WWW.EscapeURL(pnsAppVersion));
		sbUrl.AppendFormat("&apns_env={0}", WWW.EscapeURL(pnsEnvironment));
		
		regURL = sbUrl.ToString();
		
		// StartCoroutine runs RegDeviceForPush up to its first yield at once, so the request is
		// built from this regURL before a later registration can overwrite the field.
		StartCoroutine(RegDeviceForPush());
	}
	
	void onRegFailed(string error){
		
		Debug.Log("Register Failed: " + error);
	}
	
	IEnumerator RegDeviceForPush(){

		// Passing a body makes WWW send a POST. The same query string goes in both the URL and the
		// UTF-8 body, and the yield waits until the request completes.
		WWW w = new WWW("http://" + host + regURL, Encoding.UTF8.GetBytes(regURL));
		yield return w;
		Debug.Log("Credentials: " + regURL + " " );
	}
}
