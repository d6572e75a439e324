/*
 * Shows a character's dress sprite on dressObject and saves the player's choices in P31Prefs. The
 * keys are built from the Fungus.Character name, the story number and a chapter number counted
 * across the whole story. Awake computes chaptersPerPart, which every chapter-based method needs,
 * and restores the saved default dress. PurchaseDress picks the default, cheap or expensive
 * variant of a chapter's dress, saves its name under a lastchosen key and then calls
 * WearPurchasedDress, which reads that key back and shows the matching sprite from otherDresses.
 * For a chapter stored as parallel of another chapter with ID 1 or 2, names and keys use that
 * other chapter plus _1 or _2 instead.
 */
using UnityEngine;
using Prime31;

public class CharacterClothes : MonoBehaviour {

    public GameObject dressObject;

    public Sprite[] defaultDresses;
    public Sprite defaultselectedDress;
    public Sprite[] otherDresses;

    Sprite currentChosenDress;

    /// <summary>
    /// Whole chapters in each part of the current story, set in Awake. The methods below turn part
    /// and chapter into one story-wide number as chaptersPerPart * (currentPlayingStoryPart - 1) +
    /// currentChapterNumber, so with 4 chapters per part, part 2 chapter 3 gives chapter 7.
    /// </summary>
    private int chaptersPerPart;



    // Use this for initialization
    void Awake () {
        // Integer division: 10 chapters in 3 parts gives 3, and the remainder is dropped.
        chaptersPerPart = DynamicConstants.storyChapters[GameConstants.currentStoryNumber-1] / DynamicConstants.storyParts[GameConstants.currentStoryNumber - 1];

        // A dress set in the inspector wins, and then nothing is worn here; only when none is set
        // is the saved choice read and worn.
        if (defaultselectedDress == null){
           
            int defaultChoice = 0;
            if (P31Prefs.hasKey(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "defaultselecteddress"))
            {
                defaultChoice = P31Prefs.getInt(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "defaultselecteddress", 0);
            }

            // The saved value is a 1-based index into defaultDresses. A value of 0 or a missing
            // key means nothing is saved yet, so the first dress is used and 1 is written back.
            if (defaultChoice <= 0){
                defaultselectedDress = defaultDresses[0];
                P31Prefs.setInt(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "defaultselecteddress", 1);
            }
            else
            {
                defaultselectedDress = defaultDresses[defaultChoice-1];
            }

            WearDefaultDress();
        }
	}

    /// <summary>
    /// Shows defaultDresses[defaultChoice - 1] (1-based) without saving it, so the next Awake
    /// restores the saved choice. If that slot is null, the previous default stays and
    /// WearDefaultDress shows it again.
    /// </summary>
    public void SelectDefaultDress(int defaultChoice){
        SpriteRenderer dressSpriteRenderer = dressObject.GetComponent<SpriteRenderer>();

        if (defaultDresses[defaultChoice - 1] != null)
        {
            defaultselectedDress = defaultDresses[defaultChoice - 1];
            dressSpriteRenderer.sprite = defaultselectedDress;
        }

        WearDefaultDress();
    }

    /// <summary>
    /// Same as SelectDefaultDress, but it also saves defaultChoice under the key Awake reads, so
    /// the choice lasts.
    /// </summary>
    public void ChangeDefaultDress(int defaultChoice){
        SpriteRenderer dressSpriteRenderer = dressObject.GetComponent<SpriteRenderer>();

        if (defaultDresses[defaultChoice - 1] != null)
        {
            defaultselectedDress = defaultDresses[defaultChoice - 1];
            dressSpriteRenderer.sprite = defaultselectedDress;

            P31Prefs.setInt(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "defaultselecteddress", defaultChoice);
        }

        WearDefaultDress();
    }

    /// <summary>
    /// Shows whichever default was set last by Awake or the select and change methods; it is also
    /// the fallback when a saved name contains default but no such sprite exists.
    /// </summary>
    public void WearDefaultDress(){
        SpriteRenderer dressSpriteRenderer = dressObject.GetComponent<SpriteRenderer>();

        dressSpriteRenderer.sprite = defaultselectedDress;
    }

    /// <summary>
    /// Exact, case-sensitive match on sprite names in otherDresses only; defaultDresses are not
    /// searched.
    /// </summary>
    public bool HasDress(string dressname){
        for (int i = 0; i < otherDresses.Length; i++)
        {
            if (otherDresses[i].name == dressname)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Shows the otherDresses sprite with exactly this name, and the last match wins. With no match
    /// the current sprite stays; nothing is saved.
    /// </summary>
    public void ChangeDress(string chosenDress){
        SpriteRenderer dressSpriteRenderer = dressObject.GetComponent<SpriteRenderer>();

        for (int i = 0; i < otherDresses.Length; i++){
			if (otherDresses[i].name == chosenDress)
            {
                dressSpriteRenderer.sprite = otherDresses[i];
            }
        }
    }


	/// <summary>
	/// choice 1, 2 and 3 pick the default, cheap and expensive variant. Any other value saves
	/// nothing and only reruns WearPurchasedDress.
	/// </summary>
	public void PurchaseDress(int choice){
        // Base name: for character X in story 2, chapter 7 it is XS2C7, and the variants append
        // default, cheap or expensive.
        string dressName = this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + (chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1) + GameConstants.currentChapterNumber);

        // A parallelof key marks the chapter as a branch. Its value is the chapter it branches
        // from, and that chapter's parallel value (1 or 2) gives a name such as XS2C5_1; any other
        // ID keeps the base name.
        if (P31Prefs.hasKey("S" + GameConstants.currentStoryNumber + "C" + (chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1) + GameConstants.currentChapterNumber) + "parallelof")){
            int parallelChapter = P31Prefs.getInt("S" + GameConstants.currentStoryNumber + "C" + (chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1) + GameConstants.currentChapterNumber) + "parallelof", 0);
            int parallelID = P31Prefs.getInt("S" + GameConstants.currentStoryNumber + "C" + parallelChapter + "parallel", 0);

            switch(parallelID){
				case 1:
                    dressName = this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + parallelChapter + "_1";
					break;
				case 2:
                    dressName = this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + parallelChapter + "_2";
					break;
			}
        }

        SpriteRenderer dressSpriteRenderer = dressObject.GetComponent<SpriteRenderer>();

        switch(choice){
            case 1: 
                // True only when a sprite named dressName + default exists; otherwise the dress
                // from defaultDresses is shown instead.
                bool isDefaultDress = false;
                for (int i = 0; i < otherDresses.Length; i++){
                    if (otherDresses[i].name == dressName + "default"){
                        dressSpriteRenderer.sprite = otherDresses[i];
                        isDefaultDress = true;
                    }
                }

                if (!isDefaultDress){
                    WearDefaultDress();
                }

                // Whichever branch runs, the key written equals dressName + lastchosen, the same
                // key cases 2 and 3 use, so WearPurchasedDress finds it.
                if (P31Prefs.hasKey("S" + GameConstants.currentStoryNumber + "C" + (chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1) + GameConstants.currentChapterNumber) + "parallelof")){
                    int parallelChapter = P31Prefs.getInt("S" + GameConstants.currentStoryNumber + "C" + (chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1) + GameConstants.currentChapterNumber) + "parallelof", 0);

                    int parallelID = P31Prefs.getInt("S" + GameConstants.currentStoryNumber + "C" + parallelChapter + "parallel", 0);

                    switch (parallelID)
                    {
                        case 1:
                            P31Prefs.setString(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + parallelChapter + "_1lastchosen", dressName + "default");
                            break;
                        case 2:
                            P31Prefs.setString(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + parallelChapter + "_2lastchosen", dressName + "default");
                            break;
                        default:
                            P31Prefs.setString(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + (chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1) + GameConstants.currentChapterNumber) + "lastchosen", dressName + "default");
                            break;

                    }
                }
                else{
                    P31Prefs.setString(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + (chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1) + GameConstants.currentChapterNumber) + "lastchosen", dressName + "default");
                }
                    
                break;
            case 2: 
                for (int i = 0; i < otherDresses.Length; i++){
                    if (otherDresses[i].name == dressName + "cheap"){
                        dressSpriteRenderer.sprite = otherDresses[i];
                    }
                }

                // Saved under the key WearPurchasedDress reads: the branch key in a branch.
                P31Prefs.setString(dressName + "lastchosen", dressName + "cheap");
                // Marks the dress as bought for the chapter being played, the key
                // DressSelectionIngame reads.
                P31Prefs.setInt(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + (chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1) + GameConstants.currentChapterNumber) + "boughtcheap", 1);

                break;
            case 3:
                for (int i = 0; i < otherDresses.Length; i++){
                    if (otherDresses[i].name == dressName + "expensive"){
                        dressSpriteRenderer.sprite = otherDresses[i];
                    }
                }

                P31Prefs.setString(dressName + "lastchosen", dressName + "expensive");
                // Like the cheap flag, this is keyed by the story-wide chapter even in a branch,
                // unlike the lastchosen name.
                P31Prefs.setInt(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + (chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1) + GameConstants.currentChapterNumber) + "boughtexpensive", 1);

                break; 

        }

        // Shows the sprite from the saved name rather than the one set above, so the result
        // matches what a later reload would show.
        WearPurchasedDress();
    }

	/// <summary>
	/// Starts from the plain chapter key and switches to the _1 or _2 key of the source chapter
	/// when the chapter is a branch with that ID, the same key PurchaseDress wrote.
	/// </summary>
	public void WearPurchasedDress(){
        string dressName = P31Prefs.getString(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + (chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1) + GameConstants.currentChapterNumber) + "lastchosen");

        if (P31Prefs.hasKey("S" + GameConstants.currentStoryNumber + "C" + (chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1) + GameConstants.currentChapterNumber) + "parallelof"))
        {
            int parallelChapter = P31Prefs.getInt("S" + GameConstants.currentStoryNumber + "C" + (chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1) + GameConstants.currentChapterNumber) + "parallelof", 0);

            int parallelID = P31Prefs.getInt("S" + GameConstants.currentStoryNumber + "C" + parallelChapter + "parallel", 0);

            switch (parallelID)
            {
                case 1:
                    dressName = P31Prefs.getString(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + parallelChapter + "_1lastchosen");
                    break;
                case 2:
                    dressName = P31Prefs.getString(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + parallelChapter + "_2lastchosen");
                    break;
            }
        }
        SpriteRenderer dressSpriteRenderer = dressObject.GetComponent<SpriteRenderer>();

        // Set only when a sprite matched and its name contains default.
        bool isDefaultDress = false;
        for (int i = 0; i < otherDresses.Length; i++){
            if (otherDresses[i].name == dressName){
                dressSpriteRenderer.sprite = otherDresses[i];

                if (dressName.Contains("default")){
                    isDefaultDress = true;
                }
            }
        }

        // A saved name containing default with no matching sprite falls back to WearDefaultDress,
        // as PurchaseDress case 1 does; any other unmatched name leaves the sprite as it was.
        if (!isDefaultDress){
            if (dressName.Contains("default")){
                WearDefaultDress();
            }
        }
	}

    /// <summary>
    /// Like WearPurchasedDress, but for a given chapter number counted across the whole story. For
    /// a branch with no parallel ID it reads this chapter's plain key, where PurchaseDress saves.
    /// </summary>
    public void WearPurchasedDressFromLevel(int chapter){
        SpriteRenderer dressSpriteRenderer = dressObject.GetComponent<SpriteRenderer>();

        string dressName;

        if (P31Prefs.hasKey("S" + GameConstants.currentStoryNumber + "C" + chapter + "parallelof"))
        {
            int parallelChapter = P31Prefs.getInt("S" + GameConstants.currentStoryNumber + "C" + chapter + "parallelof", 0);

            int parallelID = P31Prefs.getInt("S" + GameConstants.currentStoryNumber + "C" + parallelChapter + "parallel", 0);

            switch (parallelID)
            {
                case 1:
                    dressName = P31Prefs.getString(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + parallelChapter + "_1lastchosen");
                    break;
                case 2:
                    dressName = P31Prefs.getString(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + parallelChapter + "_2lastchosen");
                    break;
                default:
                    dressName = P31Prefs.getString(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + chapter + "lastchosen");
                    break;
            }
        }
        else
        {
            dressName = P31Prefs.getString(this.gameObject.GetComponent<Fungus.Character>().name + "S" + GameConstants.currentStoryNumber + "C" + chapter + "lastchosen");
        }

        // Same matching and default fallback as WearPurchasedDress.
        bool isDefaultDress = false;
        for (int i = 0; i < otherDresses.Length; i++)
        {
            if (otherDresses[i].name == dressName)
            {
                dressSpriteRenderer.sprite = otherDresses[i];

                if (dressName.Contains("default"))
                {
                    isDefaultDress = true;
                }
            }
        }

        if (!isDefaultDress)
        {
            if (dressName.Contains("default"))
            {
                WearDefaultDress();
            }
        }
    }
}
