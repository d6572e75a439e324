/*
 * A feedback form. Start fills the gender and age dropdowns, each with a leading "CHOOSE" entry,
 * and Update enables submit only while the text holds a non-space character. feedback() posts the
 * text with age group, gender and device model as a form, then resets the dropdowns. A coroutine
 * waits for the post, logs the outcome and clears the text. HideFeedBackPanel resets the form and
 * hides the popup and panel. feedbackScript points to the most recently awakened instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FeedbackUIScript : MonoBehaviour {

	public static FeedbackUIScript feedbackScript;


	public InputField feedbackText;
	public InputField emailText;
	public Button submitButton;


	private bool hasOneKey;

	public Dropdown age;
	public Dropdown gender;

	private string uploadurl = "http://feedback.example/feedback/submit?game_id=decisions_android";

	public GameObject feedbackPanel;

	public GameObject feedbackPopup;
	
	public GameObject feedbackParticleEffect;
	
    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }
    /// <summary>
    /// Each Awake overwrites the static reference, so the last instance to wake is the one
    /// reachable through feedbackScript.
    /// </summary>
    void Awake(){

		feedbackScript = this;

	}

	void Start () {

		submitButton.interactable = false;

		print ("age " + age.value);


		gender.ClearOptions ();
		List<Dropdown.OptionData> optionsGen = new List<Dropdown.OptionData> ();

		Dropdown.OptionData optionDataGenBoy = new Dropdown.OptionData ();
		optionDataGenBoy.text = "Boy";
		
		Dropdown.OptionData optionDataGenGirl = new Dropdown.OptionData ();
		optionDataGenGirl.text = "Girl";		

		Dropdown.OptionData optionDataGen = new Dropdown.OptionData ();//For intial display
		optionDataGen.text = "CHOOSE";

		gender.transform.GetChild (0).GetComponent<Text> ().text = "Gender";




		// The option order fixes GetGender's mapping: index 0 "CHOOSE" gives "X", 1 "Girl" gives
		// "F", and 2 "Boy" gives "M". Reordering these requires changing GetGender to match.
		optionsGen.Add (optionDataGen);
		optionsGen.Add (optionDataGenGirl);
		optionsGen.Add (optionDataGenBoy);
		gender.value = 0;
		gender.AddOptions (optionsGen);
		gender.RefreshShownValue ();





		///Age

		age.ClearOptions ();
		List<Dropdown.OptionData> optionsAge = new List<Dropdown.OptionData> ();
		
		Dropdown.OptionData optionDataAge1 = new Dropdown.OptionData ();
		optionDataAge1.text = "Below 13";


		Dropdown.OptionData optionDataAge2 = new Dropdown.OptionData ();
		optionDataAge2.text = "13 - 16";


		Dropdown.OptionData optionDataAge3 = new Dropdown.OptionData ();
		optionDataAge3.text = "17 - 20";
		
		Dropdown.OptionData optionDataAge4 = new Dropdown.OptionData ();
		optionDataAge4.text = "Above 21";

		age.transform.GetChild (0).GetComponent<Text> ().text = "Age";




		// The same placeholder object is reused at index 0 for age, so indices 1 to 4 line up with
		// GetAge's strings.
		optionsAge.Add (optionDataGen);
		optionsAge.Add (optionDataAge1);
		optionsAge.Add (optionDataAge2);
		optionsAge.Add (optionDataAge3);
		optionsAge.Add (optionDataAge4);
		age.value = 0;
		age.AddOptions (optionsAge);
		age.RefreshShownValue ();


	}


	public void feedback()
	{
		// The form is sent only when reachable, but the dropdowns reset either way. Whether the
		// popup shows depends on a separate check, GameConstants.isNetConnected.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{	
			sendfeedback(feedbackText.text,"decisions_android");
		}
		age.value = 0;
		gender.value = 0;
		
		if(GameConstants.isNetConnected())
		{
			feedbackPopup.SetActive(true);
			
		}		

	}

	void Update () {
	
		// A and F print the current age and gender codes. Escape passes "Feedback", the only
		// argument HideFeedBackPanel acts on.
		if (Input.GetKeyDown (KeyCode.A)) {
	
			print(GetAge ());
		}

		if(Input.GetKeyDown (KeyCode.F )){
		
			print(GetGender ());
		}	
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			HideFeedBackPanel("Feedback");
		}

		// Recomputed every frame. "   " leaves hasOneKey false and disables submit, while " a"
		// sets it true and enables submit.
		hasOneKey = false;
		char[] chars = feedbackText.text.ToCharArray ();
		
		if (feedbackText.text != null) {
			submitButton.interactable = true;
			for (var i = 0; i < chars.Length; i++) {
				var character = chars [i];
				
				if (character != ' ') {
					
					hasOneKey = true;
				}
			}
		} 
		
		else {
			submitButton.interactable = true;
		}
		if (hasOneKey) {
			submitButton.interactable = true;
		} else {
			submitButton.interactable = false;
		}
	
	}


	/// <summary>
	/// Maps the dropdown index to a code: value 2 returns "13-16", and 0 (the placeholder) returns
	/// "NONE".
	/// </summary>
	string GetAge(){

		if (age.value == 1) {

			return "Below13";

		} else if (age.value == 2) {

			return "13-16";

		} else if (age.value == 3) {

			return "17-20";

		} else if (age.value == 4) {

			return "Above21";

		} else {
			return "NONE";
		}

	}
	string GetGender(){

		if (gender.value == 1) {
			return "F";

		} else if (gender.value == 2) {
			return "M";
		} else {
			return "X";
		}

	}

	public void sendfeedback(string feedback, string gameid)
	{
		
		
		WWWForm form = new WWWForm();
		form.AddField("game_id", gameid);
		form.AddField("feedback", feedback);

		form.AddField("age_group", GetAge());
		form.AddField("gender", GetGender());
	
		// The form carries a fixed "v" of "1.0" and the device model from SystemInfo.
		form.AddField("v","1.0");

		form.AddField("device",SystemInfo.deviceModel);
		 
		
		WWW www = new WWW(uploadurl,form);

		// The analytics event is logged when the request is created, before any response, so it
		// fires whether or not the post succeeds.
		RALVENIXFireBaseHelper.LogFireBaseEvent("feedback","submit",GetGender());


		StartCoroutine (startupdating(www));
	}
	
	private IEnumerator startupdating(WWW www)
	{
		yield return www;
		
		if ( www.error == null) 
		{
			Debug.Log ("WWW Ok!: " + www.text);
			
		} 
		
		else 
		{
			Debug.Log ("WWW Error: "+ www.error);
		}		
		// The text is cleared after success or error, and the next Update then disables submit
		// again.
		feedbackText.text = string.Empty;
    }

	/// <summary>
	/// Only the argument "Feedback" does anything. The default empty string leaves the panel as it
	/// is.
	/// </summary>
	public void HideFeedBackPanel(string s = ""){

		if(s=="Feedback"){
			feedbackText.text = string.Empty;

			age.value = 0;
			gender.value = 0;
			
			feedbackPopup.SetActive(false);
			
			feedbackPanel.SetActive(false);
		}

	}


	public void hideFeedbackGA()
	{

	}

}
