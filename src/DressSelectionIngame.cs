/*
 * Runs an in-game outfit picker for one character with up to three outfits: outfit 1 is free, and
 * outfits 2 and 3 cost coins. Enabling the panel clears characters, sets the pause flag and, after
 * one second, shows selectedCharacter enlarged. Increment and Decrement cycle selectedClothes from
 * 1 to Clothes. Each step calls DisplayClothes, which dresses the character, shows or hides the
 * price, and returns the dress key used as the description's localisation key. Choose charges
 * coins when the outfit is not yet bought, or returns early with the panel still open when coins
 * fall short. Otherwise it calls PurchaseDress, restores the character's normal framing, moves
 * running Fungus blocks past their current command and closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prime31;
public class DressSelectionIngame : MonoBehaviour
{
	/// <summary>
	/// This flag is static, so every instance shares it; it is set on enable and cleared only when
	/// Choose completes.
	/// </summary>
	public static bool isDressSelectionShowing;
	public Fungus.Character selectedCharacter;
	public GameObject parent;
	/// <summary>
	/// A 1-based outfit index; DisplayClothes and Choose act only on 1, 2 and 3.
	/// </summary>
	public int selectedClothes = 1;
	/// <summary>
	/// The number of outfits offered; it is also the count of bottom-scroller children left
	/// visible.
	/// </summary>
	public int Clothes;
	public string[] ClothesDescription;
	public Text descriptionText;
	public GameObject CoinPanel;
	public GameObject bottomScroller;
	/// <summary>
	/// Turns the chapter number within a part into a story-wide chapter number for the preference
	/// keys.
	/// </summary>
	int chaptersPerPart;

	private void OnEnable()
	{
		// Integer division of the story's chapters by its parts, with both arrays indexed by the
		// 1-based story number minus one. For 30 chapters in 3 parts the result is 10, and chapter
		// 4 of part 2 then becomes chapter 10 * (2 - 1) + 4 = 14 in every key below.
		chaptersPerPart = DynamicConstants.storyChapters[GameConstants.currentStoryNumber - 1] / DynamicConstants.storyParts[GameConstants.currentStoryNumber - 1];
		CharacterManagement characterManagement = FindObjectOfType<CharacterManagement>();
		characterManagement.NoCharacter();
		StartCoroutine(ShowCharacter());
		isDressSelectionShowing = true;
		Pause.isPaused = true;
		// Every opening starts from 0, so this first Increment shows the free first outfit.
		selectedClothes = 0;
		Increment();
	}

	IEnumerator ShowCharacter()
    {
		// The character appears one second after the panel opens; a null selectedCharacter skips
		// this staging entirely.
		yield return new WaitForSeconds(1f);
		if(selectedCharacter != null)
		{
			selectedCharacter.gameObject.SetActive(true);
			selectedCharacter.GetComponentInChildren<ExpressionChange>().ChangeExpression(1);
			Transform selectedCharacterTransform = selectedCharacter.gameObject.transform;
			// Uses larger framing for the picker: scale 0.5, highlights hidden and a mask 12 times
			// its size. Choose later sets scale 0.4, a mask of 1.2 and highlights on. The
			// "Highlights" and "Mask" children must exist, because Find returns null otherwise.
			selectedCharacterTransform.localPosition = new Vector3(-0.25f, -0.8f, 0);
			selectedCharacterTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			selectedCharacterTransform.Find("Highlights").gameObject.SetActive(false);
			Transform characterMask = selectedCharacterTransform.Find("Mask");
			characterMask.localScale = new Vector3(12f, 12f, 12f);
		}
	}

	/// <summary>
	/// selectionNumber is 0-based. The selected child gets a white background with a red inner
	/// image, and the other children get the reverse colours. Children at index Clothes or above
	/// are hidden, so with Clothes = 3 and five children, children 3 and 4 are hidden.
	/// </summary>
	public void BottomScrollerFill(int selectionNumber)
	{
		for (int i = 0; i < bottomScroller.transform.childCount; i++)
		{
			if(i == selectionNumber)
			{
				bottomScroller.transform.GetChild(i).gameObject.GetComponent<Image>().color = Color.white;
				bottomScroller.transform.GetChild(i).GetChild(0).gameObject.GetComponent<Image>().color = new Color32(232, 58, 76, 255);
			}
			else
			{
				bottomScroller.transform.GetChild(i).gameObject.GetComponent<Image>().color = new Color32(232, 58, 76, 255);
				bottomScroller.transform.GetChild(i).GetChild(0).gameObject.GetComponent<Image>().color = Color.white;
			}
			if(i >= Clothes)
			{
				bottomScroller.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Wraps from Clothes back to 1; with Clothes = 3, repeated calls starting from 1 give 2, 3, 1.
	/// </summary>
	public void Increment()
	{
		selectedClothes++;
		if(selectedClothes > Clothes)
        {
			selectedClothes = 1;
        }
		BottomScrollerFill(selectedClothes - 1);
		// The text object is switched off while its key changes and switched back on afterwards,
		// so it is re-enabled with the new key already in place.
		descriptionText.gameObject.SetActive(false);
		descriptionText.GetComponent<TextLocalize>().key = DisplayClothes();
		descriptionText.gameObject.SetActive(true);
	}

	public void Decrement()
	{
		// Wraps from 1 to Clothes; with Clothes = 3, repeated calls starting from 1 give 3, 2, 1.
		selectedClothes--;
		if(selectedClothes <= 0)
		{
			selectedClothes = Clothes;
		}
		Debug.Log("Decrement " + selectedClothes);
		BottomScrollerFill(selectedClothes - 1);
		descriptionText.gameObject.SetActive(false);
		descriptionText.GetComponent<TextLocalize>().key = DisplayClothes();
		descriptionText.gameObject.SetActive(true);
	}

	/// <summary>
	/// Dresses selectedCharacter for the current outfit and returns its key. For numbers outside 1
	/// to 3 it returns an empty string and changes nothing. Keys have the form name + "S" + story +
	/// "C" + chapter + tier, for example nameS2C14cheap. When this chapter has a "parallelof"
	/// entry, the variant (1 or 2) stored for the referenced chapter is read. The dress for that
	/// chapter with _1 or _2 before the tier is then tried first.
	/// </summary>
	string DisplayClothes()
	{
		string dressKey = string.Empty;
		switch(selectedClothes)
        {
			case 1:
				// Set when the parallel variant is not 1 or 2, or when its dress is missing;
				// either case sends outfit 1 to the chapter's own default dress.
				bool isDressNoParallel = false;
				if (P31Prefs.hasKey("S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "parallelof"))
				{
					int parallelof = P31Prefs.getInt("S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "parallelof");
					int variant = P31Prefs.getInt("S" + GameConstants.currentStoryNumber + "C" + parallelof + "parallel");
					switch (variant)
					{
						case 1:
							dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + parallelof + "_1default";
							if (selectedCharacter.gameObject.GetComponent<CharacterClothes>().HasDress(dressKey))
							{
								selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
							}
							else
							{
								isDressNoParallel = true;
							}
							break;
						case 2:
							dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + parallelof + "_2default";
							if (selectedCharacter.gameObject.GetComponent<CharacterClothes>().HasDress(dressKey))
							{
								selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
							}
							else
							{
								isDressNoParallel = true;
							}
							break;
						default:
							isDressNoParallel = true;
							break;
					}
					if (isDressNoParallel)
					{
						// If the chapter's default dress is also missing, WearDefaultDress is
						// used, while the returned key still names the missing dress.
						dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "default";
						if (selectedCharacter.gameObject.GetComponent<CharacterClothes>().HasDress(dressKey))
						{
							selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
						}
						else
						{
							selectedCharacter.gameObject.GetComponent<CharacterClothes>().WearDefaultDress();
						}
					}
				}
				else
				{
					dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "default";
					if (selectedCharacter.gameObject.GetComponent<CharacterClothes>().HasDress(dressKey))
					{
						selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
					}
					else
					{
						selectedCharacter.gameObject.GetComponent<CharacterClothes>().WearDefaultDress();
					}
				}
				// The first outfit is free, so no price is shown.
				CoinPanel.SetActive(false);
				break;
			case 2:
				if (P31Prefs.hasKey("S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "parallelof"))
				{
					int parallelof = P31Prefs.getInt("S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "parallelof");
					int variant = P31Prefs.getInt("S" + GameConstants.currentStoryNumber + "C" + parallelof + "parallel");
					switch (variant)
					{
						case 1:
							dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + parallelof + "_1cheap";
							if (selectedCharacter.gameObject.GetComponent<CharacterClothes>().HasDress(dressKey))
							{
								selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
							}
							else
							{
								// The cheap and expensive fallbacks call ChangeDress without first
								// checking HasDress.
								dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "cheap";
								selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
							}
							break;
						case 2:
							dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + parallelof + "_2cheap";
							if (selectedCharacter.gameObject.GetComponent<CharacterClothes>().HasDress(dressKey))
							{
								selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
							}
							else
							{
								dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "cheap";
								selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
							}
							break;
						default:
							dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "cheap";
							selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "cheap");
							break;
					}
				}
				else
				{
					dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "cheap";
					selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
				}
				// The price stays hidden once this character's "boughtcheap" key exists for the
				// chapter; otherwise the panel shows GetDressUnlockValue(1).
				if (P31Prefs.hasKey(selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "boughtcheap"))
				{
					CoinPanel.SetActive(false);
				}
				else
				{
					CoinPanel.SetActive(true);
					Text coinText = CoinPanel.GetComponentInChildren<Text>();
					coinText.text = DynamicConstants.GetDressUnlockValue(1).ToString();
				}
				break;
			case 3:
				if (P31Prefs.hasKey("S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "parallelof"))
				{
					int parallelof = P31Prefs.getInt("S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "parallelof");
					int variant = P31Prefs.getInt("S" + GameConstants.currentStoryNumber + "C" + parallelof + "parallel");
					switch (variant)
					{
						case 1:
							dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + parallelof + "_1expensive";
							if (selectedCharacter.gameObject.GetComponent<CharacterClothes>().HasDress(dressKey))
							{
								selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
							}
							else
							{
								dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "expensive";
								selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
							}
							break;
						case 2:
							dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + parallelof + "_2expensive";
							if (selectedCharacter.gameObject.GetComponent<CharacterClothes>().HasDress(dressKey))
							{
								selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
							}
							else
							{
								dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "expensive";
								selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
							}
							break;
						default:
							dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "expensive";
							selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
							break;
					}
				}
				else
				{
					dressKey = selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "expensive";
					selectedCharacter.gameObject.GetComponent<CharacterClothes>().ChangeDress(dressKey);
				}
				// Applies the same check to the expensive outfit, which is priced with
				// GetDressUnlockValue(2).
				if (P31Prefs.hasKey(selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "boughtexpensive"))
				{
					CoinPanel.SetActive(false);
				}
				else
				{
					CoinPanel.SetActive(true);
					Text coinText = CoinPanel.GetComponentInChildren<Text>();
					coinText.text = DynamicConstants.GetDressUnlockValue(2).ToString();
				}
				break;
		}
		return dressKey;
	}

	/// <summary>
	/// Confirms the highlighted outfit. Outfit 1 needs no coins; outfits 2 and 3 are charged only
	/// while the character's bought key for this chapter is absent.
	/// </summary>
	public void Choose()
	{
		switch(selectedClothes)
		{
			case 1:
				break;
			case 2:
				if (!P31Prefs.hasKey(selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "boughtcheap"))
				{
					// Coins are deducted when the balance covers DressUnlockValues[0]; for
					// example, a balance of 50 and a cost of 30 leaves 20. Analytics events for
					// the spend and the selection follow.
					if (DynamicConstants.DressUnlockValues[0] <= StoreConstants.totalCoins)
					{
						StoreConstants.totalCoins -= DynamicConstants.DressUnlockValues[0];
                        RALVENIXFireBaseHelper.spendVirtualCurrency(DynamicConstants.DressUnlockValues[0],"dress");
                        RALVENIXFireBaseHelper.LogFireBaseEvent("dress_selection", "story_name", GameConstants.getStoryName()+" "+ GameConstants.currentPlayingStoryPart);
                        RALVENIXFireBaseHelper.LogFireBaseEvent("dress_selection", "level", GameConstants.currentChapterNumber);
                        RALVENIXFireBaseHelper.LogFireBaseEvent("dress_selection", "cost", DynamicConstants.DressUnlockValues[0]);
					}
					else
					{
						// When coins fall short, the story's out-of-coins popup is shown and the
						// event is logged with the current balance. The method then returns,
						// leaving the picker open and the pause flag set.
						StoryScript storyScript = FindObjectOfType<StoryScript>();
						storyScript.outOfCoinsPopup.SetActive(true);
                        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_shown", "type", "coins");
                        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_shown", "story_name",GameConstants.getStoryName()+" "+ GameConstants.currentPlayingStoryPart);
                        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_shown", "level", GameConstants.currentChapterNumber);
                        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_shown", "balance", StoreConstants.totalCoins);
                        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_shown", "item", "dress_cheap");
						return;
					}
				}
				break;
			case 3:
				if (!P31Prefs.hasKey(selectedCharacter.gameObject.GetComponent<Fungus.Character>().name+"S" + GameConstants.currentStoryNumber + "C" + ((chaptersPerPart * (GameConstants.currentPlayingStoryPart - 1)) + GameConstants.currentChapterNumber) + "boughtexpensive"))
				{
					// The expensive outfit follows the same rule using DressUnlockValues[1].
					if (DynamicConstants.DressUnlockValues[1] <= StoreConstants.totalCoins)
					{
						StoreConstants.totalCoins -= DynamicConstants.DressUnlockValues[1];
                        RALVENIXFireBaseHelper.spendVirtualCurrency(DynamicConstants.DressUnlockValues[1], "dress");
                        RALVENIXFireBaseHelper.LogFireBaseEvent("dress_selection", "story_name", GameConstants.getStoryName()+" "+ GameConstants.currentPlayingStoryPart);
                        RALVENIXFireBaseHelper.LogFireBaseEvent("dress_selection", "level", GameConstants.currentChapterNumber);
                        RALVENIXFireBaseHelper.LogFireBaseEvent("dress_selection", "cost", DynamicConstants.DressUnlockValues[1]);
					}
					else
					{
						StoryScript storyScript = FindObjectOfType<StoryScript>();
						storyScript.outOfCoinsPopup.SetActive(true);
                        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_shown", "type", "coins");
                        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_shown", "story_name", GameConstants.getStoryName()+" "+ GameConstants.currentPlayingStoryPart);
                        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_shown", "level", GameConstants.currentChapterNumber);
                        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_shown", "balance", StoreConstants.totalCoins);
                        RALVENIXFireBaseHelper.LogFireBaseEvent("out_of_coins_moves_popup_shown", "item", "dress_expensive");
						return;
					}
				}
				break;
		}
		// Reached for a free outfit, an already bought one or one just paid for. The remaining
		// steps return the character to its normal framing and close the picker.
		selectedCharacter.gameObject.GetComponent<CharacterClothes>().PurchaseDress(selectedClothes);
		selectedCharacter.gameObject.SetActive(true);
		Transform selectedCharacterTransform = selectedCharacter.gameObject.transform;
		selectedCharacterTransform.localPosition = new Vector3(-0.25f, -0.8f, 0);
		selectedCharacterTransform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		selectedCharacterTransform.Find("Highlights").gameObject.SetActive(true);
		Transform characterMask = selectedCharacterTransform.Find("Mask");
		characterMask.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		CharacterManagement characterManagement = FindObjectOfType<CharacterManagement>();
		// The flowcharts are advanced before characters are cleared and before the pause and
		// showing flags are dropped.
		continueExecutionBlock();
		characterManagement.NoCharacter();
		Pause.isPaused = false;
		isDressSelectionShowing = false;
		parent.SetActive(false);
	}

    /// <summary>
    /// For every executing block of every Flowchart in the scene, requests a jump to the command
    /// after the active one, for example from index 5 to 6, so those blocks move past their current
    /// command.
    /// </summary>
    public void continueExecutionBlock()
    {
        Fungus.Flowchart[] allFlowcharts = FindObjectsOfType<Fungus.Flowchart>();
        foreach (Fungus.Flowchart flowchart in allFlowcharts)
        {
            Fungus.Block[] blocks = flowchart.GetComponents<Fungus.Block>();
            foreach (Fungus.Block block in blocks)
            {
                if (block.IsExecuting())
                {
                    block.JumpToCommandIndex = block.ActiveCommand.CommandIndex + 1;
                }
            }
        }
    }
}
