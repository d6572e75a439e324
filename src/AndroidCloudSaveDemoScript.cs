/*
 * A demo screen signs in to Play Game Services, shows four values kept in P31Prefs in input
 * fields, and writes edited values back to those prefs. Button handlers store each field, Load
 * re-reads the prefs into the fields, and Save hands off to GameSave.instance.SaveAll. A
 * successful sign-in triggers GameSave.instance.LoadAll through the subscribed event handler.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;

public class AndroidCloudSaveDemoScript : MonoBehaviour
{
    #region Private

    // PlayerPrefs Keys
    public static string SaveGameSnapShotName = "GameSave";

    #endregion
  
    #region Public

	public InputField input_Int01;
	public InputField input_Int02;

	public InputField input_String01;
	public InputField input_String02;
    #endregion

    #region Private

    /// <summary>
    /// Each property reads or writes P31Prefs on every access, with no cached copy; the ints
    /// default to 0 when unset.
    /// </summary>
    int int01 { get { return P31Prefs.getInt("int01", 0); } set { P31Prefs.setInt("int01", value); } }
    int int02 { get { return P31Prefs.getInt("int02", 0); } set { P31Prefs.setInt("int02", value); } }

    string string01 { get { return P31Prefs.getString("string01"); } set { P31Prefs.setString("string01", value); } }
    string string02 { get { return P31Prefs.getString("string02"); } set { P31Prefs.setString("string02", value); } }

    #endregion



    #region Unity Lifecycle

    void OnEnable()
    {
        // Removed first, so enabling the screen again does not subscribe the handlers twice.
        GPGManager.authenticationSucceededEvent -= GPGManager_authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= GPGManager_authenticationFailedEvent;
        GPGManager.authenticationSucceededEvent += GPGManager_authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += GPGManager_authenticationFailedEvent;
    }

    void OnDestroy()
    {
        // The events are static, so without this removal they would keep calling handlers on a
        // destroyed object.
        GPGManager.authenticationSucceededEvent -= GPGManager_authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= GPGManager_authenticationFailedEvent;
    }

    void GPGManager_authenticationFailedEvent(string obj)
    {
        Debug.Log("Auth Failed.: " + obj);
    }

    void GPGManager_authenticationSucceededEvent(string obj)
    {
        Debug.Log("Auth Succeeded.: " + obj);
        // The input fields are not refreshed here; pressing Load re-reads the prefs into them.
        GameSave.instance.LoadAll();
    }

    void Awake()
    {
        // Unity runs Awake before OnEnable, so this request is made before the auth handlers are
        // subscribed.
        PlayGameServices.authenticate();
    }

    void Start()
    {
        DisplayUI();
    }
    #endregion

    #region Relating to Playing around with PlayerPrefs
    public void SetInt01()
    {
		// int.Parse throws FormatException for text such as "" or "12a", and in that case the
		// stored value is left unchanged.
		int01 = int.Parse(input_Int01.text);
    }
    public void SetInt02()
    {
		int02 = int.Parse(input_Int02.text);
    }

    public void SetString01()
    {
		string01 = input_String01.text;
    }
    public void SetString02()
    {
		string02 = input_String02.text;
    }

    void DisplayUI()
    {
		input_String01.text = string01;
		input_String02.text = string02;
		input_Int01.text = int01.ToString();
		input_Int02.text = int02.ToString();
    }
    #endregion

    #region PlayerPrefs Cloud Demo  Set/Retrieve/Save (Hit start then connect )

    /// <summary>
    /// Only the local prefs are read back into the fields; nothing is fetched from the cloud here.
    /// </summary>
    public void Load()
    {
        DisplayUI();
    }
    public void Save()
    {
        GameSave.instance.SaveAll();
    }
    #endregion
}
