/*
 * Shows a character's hairstyle sprites across slot objects, with slot 0 holding the default
 * hairstyle. OnEnable restores the saved default each time the component is enabled, reading a
 * 1-based index into hairstyles from P31Prefs under the character name, story number and
 * defaultselectedhair. ChangeDefaultHairStyle saves a new default, and the add and remove methods
 * show or hide styles by name in any slot.
 */
using UnityEngine;
using Prime31;

public class CharacterHairstyles : MonoBehaviour {

	public GameObject[] hairstylesGameObject;
    public Sprite[] hairstyles;
    public Sprite defaultselectedHairstyle;

    /// <summary>
    /// Runs on every enable and overwrites any hairstyle set in the inspector. A value of 0 or a
    /// missing key means nothing is saved, so the first hairstyle is used and 1 is written back.
    /// </summary>
    private void OnEnable()
    {
        int defaultChoice = 0;
        if(P31Prefs.hasKey(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "defaultselectedhair")){
            defaultChoice = P31Prefs.getInt(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "defaultselectedhair", 0);
        }

        if (defaultChoice <= 0)
        {
            defaultselectedHairstyle = hairstyles[0];
            P31Prefs.setInt(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "defaultselectedhair", 1);
        }
        else
        {
            defaultselectedHairstyle = hairstyles[defaultChoice-1];
        }

        WearDefaultHairstyle();
    }


	/// <summary>
	/// Takes a 1-based index as OnEnable does, and shows it without saving, so the next OnEnable
	/// restores the saved default.
	/// </summary>
	public void SelectDefaultHairStyle(int defaultChoice)
	{
		SpriteRenderer hairstyleSpriteRenderer = hairstylesGameObject[0].GetComponent<SpriteRenderer>();

		if (hairstyles[defaultChoice - 1] != null)
		{
			defaultselectedHairstyle = hairstyles[defaultChoice - 1];
			hairstyleSpriteRenderer.sprite = defaultselectedHairstyle;
		}

		WearDefaultHairstyle();
	}

	/// <summary>
	/// Also saves defaultChoice, so OnEnable restores it later.
	/// </summary>
	public void ChangeDefaultHairStyle(int defaultChoice)
	{
		SpriteRenderer hairstyleSpriteRenderer = hairstylesGameObject[0].GetComponent<SpriteRenderer>();

		if (hairstyles[defaultChoice - 1] != null)
		{
			defaultselectedHairstyle = hairstyles[defaultChoice - 1];
			hairstyleSpriteRenderer.sprite = defaultselectedHairstyle;

			P31Prefs.setInt(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "defaultselectedhair", defaultChoice);
		}

		WearDefaultHairstyle();
	}

	/// <summary>
	/// Also enables the renderer, so it can undo RemoveHairstyle(0) or RemoveAllHairstyles.
	/// </summary>
	public void WearDefaultHairstyle()
	{
		SpriteRenderer hairstyleSpriteRenderer = hairstylesGameObject[0].GetComponent<SpriteRenderer>();
		hairstyleSpriteRenderer.enabled = true;
		hairstyleSpriteRenderer.sprite = defaultselectedHairstyle;
	}

   /// <summary>
   /// Uses the same name search as AddFeature: the last hairstyle whose name contains
   /// hairstyleName, or index 0 if none matches, shown in slot 0. The saved default is not changed.
   /// </summary>
   public void AddHairstyle(string hairstyleName){
        int chosenStyle = 0;
        for (int i = 0; i < hairstyles.Length; i++){
            if ((hairstyles[i].name == hairstyleName) || (hairstyles[i].name.Contains(hairstyleName))){
                chosenStyle = i;
            }
        }
        if (hairstylesGameObject[0] != null){
            SpriteRenderer tempHairstyleSpriteRenderer = hairstylesGameObject[0].GetComponent<SpriteRenderer>();
            tempHairstyleSpriteRenderer.enabled = true;
            tempHairstyleSpriteRenderer.sprite = hairstyles[chosenStyle];
        }
    }

    public void AddHairstyle(int order, string hairstyleName)
    {
        int chosenStyle = 0;
        for (int i = 0; i < hairstyles.Length; i++)
        {
            if ((hairstyles[i].name == hairstyleName) || (hairstyles[i].name.Contains(hairstyleName)))
            {
                chosenStyle = i;
            }
        }
        if (hairstylesGameObject[order] != null)
        {
            SpriteRenderer tempHairstyleSpriteRenderer = hairstylesGameObject[order].GetComponent<SpriteRenderer>();
            tempHairstyleSpriteRenderer.enabled = true;
            tempHairstyleSpriteRenderer.sprite = hairstyles[chosenStyle];
        }
    }

    /// <summary>
    /// RemoveHairstyle(0) also hides the default hairstyle until it is added or worn again, as
    /// OnEnable does.
    /// </summary>
    public void RemoveHairstyle(int order){
        if (hairstylesGameObject[order] != null)
        {
            SpriteRenderer tempHairstyleSpriteRenderer = hairstylesGameObject[order].GetComponent<SpriteRenderer>();
            tempHairstyleSpriteRenderer.sprite = null;
            tempHairstyleSpriteRenderer.enabled = false;
        }
    }

    /// <summary>
    /// Hides every slot, the default one included; each element must have a SpriteRenderer.
    /// </summary>
    public void RemoveAllHairstyles()
    {
        if (hairstylesGameObject != null)
        {
            foreach (GameObject gameObjectHairstyle in hairstylesGameObject)
            {
                SpriteRenderer tempHairstyleSpriteRenderer = gameObjectHairstyle.GetComponent<SpriteRenderer>();
                tempHairstyleSpriteRenderer.sprite = null;
                tempHairstyleSpriteRenderer.enabled = false;
            }
        }
    }
}
