/*
 * Stages up to two Fungus characters around the active background view and picks the dialog box
 * for each line. SetAll, run from Awake, finds the Characters and DialogBoxes objects, indexes
 * them by name, places every character at one side and hides them. Before each line,
 * ChangeNumberofCharacters and ChangeOtherCharacter record the new cast. TalkingCharacter then
 * compares that cast and side with the previous ones and calls the move helpers, which pass a
 * target position and scale to each character's MoveScale component. Every position is computed
 * from activeView, so a view must be set before any move, and changing view clears the stage
 * through NoCharacter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Fungus;
using System;

public class MoreCharacters : MonoBehaviour {
    /// <summary>
    /// Count of characters on stage for the coming line, as set by ChangeNumberofCharacters.
    /// TalkingCharacter acts on 1 and 2, and NoCharacter sets it to 0.
    /// </summary>
    public int numberOfCharacters;
    /// <summary>
    /// Count before the last ChangeNumberofCharacters call. TalkingCharacter does not update it, so
    /// if the count is not set again between two lines, the two fields still differ and the next
    /// line is handled as another arrival or departure.
    /// </summary>
    public int previousCharacters;
    /// <summary>
    /// Speaker of the current line. TalkingCharacter moves the old value into
    /// previousTalkingCharacter before storing the new one.
    /// </summary>
    public Character talkingCharacter;
    /// <summary>
    /// Speaker of the previous TalkingCharacter call, null if that call had no speaker. It is
    /// compared by reference with the new cast to choose a branch.
    /// </summary>
    public Character previousTalkingCharacter;
    /// <summary>
    /// The second character on stage who is not speaking. It is set through ChangeOtherCharacter,
    /// which has to run before TalkingCharacter for the new pair to be staged.
    /// </summary>
    public Character otherCharacter; //secondary characters talks too.
    /// <summary>
    /// Last non-null otherCharacter before the current one; ChangeOtherCharacter shows when it
    /// changes.
    /// </summary>
    public Character previousOtherCharacter; //secondary characters talks too.
    /// <summary>
    /// View whose x position is the center line for every slot; set through ActiveView.
    /// </summary>
    public View activeView;
    /// <summary>
    /// Every Character under the Characters object, inactive ones included, as collected by SetAll.
    /// The hide-all loops walk this array.
    /// </summary>
    public Character[] allcharacters;
    /// <summary>
    /// Side of the current speaker. The code acts only on "left" and "right", and other values
    /// match none of the side checks.
    /// </summary>
    private string talkingPosition;
    /// <summary>
    /// Side the previous speaker stood on. It decides which edge that speaker leaves from and where
    /// the old other stood, which is the opposite side.
    /// </summary>
    private string previousTalkingPosition;
    /// <summary>
    /// Characters keyed by NameText. When two characters share a name, only the first one found is
    /// stored.
    /// </summary>
    public Dictionary<string, Character> characters = new Dictionary<string, Character>();
    /// <summary>
    /// Dialog box objects under the keys "left", "right" and "narration", filled by SetAll from the
    /// child names.
    /// </summary>
    public Dictionary<string, GameObject> dialogBoxes = new Dictionary<string, GameObject>();

    /// <summary>
    /// Uniform scale for a character off screen. At 0.2 it is smaller than the secondary 0.3 and
    /// the primary 0.4 below.
    /// </summary>
    public Vector3 awayScale()
    {
        return new Vector3(0.2f, 0.2f, 0.2f);
    }

    public Vector3 primaryScale()
    {
        return new Vector3(0.4f, 0.4f, 0.4f);
    }

    public Vector3 secondaryScale()
    {
        return new Vector3(0.3f, 0.3f, 0.3f);
    }

    //Location are positions in relation to the active view, which is the center of the background
    public Vector3 leftAwayPosition()
    {
       // Only x follows the view, while y and z are fixed. With the view at x = 5, left away is
       // (1.4, 0, 0), left primary (4.3, -0.9, 0) and left secondary (4.0, 0.3, 0). The right side
       // mirrors these with the offsets added.
       return new Vector3(activeView.transform.position.x - 3.6f, 0, 0);
        
    }

    public Vector3 rightAwayPosition()
    {
        return new Vector3(activeView.transform.position.x + 3.6f, 0, 0);
    }

    /// <summary>
    /// The primary slot sits 0.7 from center and 0.9 down, lower and nearer the middle than the
    /// secondary slot at 1.0 out and 0.3 up.
    /// </summary>
    public Vector3 leftPrimaryPosition()
    {
        return new Vector3(activeView.transform.position.x -0.7f, -0.9f, 0);
    }

    public Vector3 rightPrimaryPosition()
    {
        return new Vector3(activeView.transform.position.x + 0.7f, -0.9f, 0);
    }

    public Vector3 leftSecondaryPosition()
    {
        return new Vector3(activeView.transform.position.x - 1.0f, 0.3f, 0);
        
    }

    public Vector3 rightSecondaryPosition()
    {
        return new Vector3(activeView.transform.position.x + 1.0f, 0.3f, 0);
        
    }

    /// <summary>
    /// The first call asks MoveScale for the left away spot and scale with a time of 0. The second
    /// asks for the left primary slot with a time of 0.2, and the order makes the away spot the
    /// starting point of the entry. The other BringIn methods follow the same pattern for their
    /// side and slot.
    /// </summary>
    public void BringInToLeftPrimary(Character c)
    {
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(leftAwayPosition(), awayScale(), 0f);
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(leftPrimaryPosition(), primaryScale(), 0.2f);
    }

    public void BringInToLeftSecondary(Character c)
    {
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(leftAwayPosition(), awayScale(), 0f);
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(leftSecondaryPosition(), secondaryScale(), 0.2f);
    }

    public void BringInToRightPrimary(Character c)
    {
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(rightAwayPosition(), awayScale(), 0f);
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(rightPrimaryPosition(), primaryScale(), 0.2f);
    }

    public void BringInToRightSecondary(Character c)
    {
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(rightAwayPosition(), awayScale(), 0f);
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(rightSecondaryPosition(), secondaryScale(), 0.2f);
    }

    /// <summary>
    /// Unlike the BringIn methods, the SendOut, BringUp and SendBack methods make a single
    /// startCharacterTween call toward their target, with no earlier call for the away spot.
    /// </summary>
    public void SendOutFromLeft(Character c) //Off the screen
    {
        c.gameObject.GetComponent<MoveScale>().startCharacterTween(leftAwayPosition(), awayScale());
    }

    public void SendOutFromRight(Character c) //Off the screen
    {
        c.gameObject.GetComponent<MoveScale>().startCharacterTween(rightAwayPosition(), awayScale());
    }

    /// <summary>
    /// BringUp moves a character already on stage to the primary slot and scale, and SendBack moves
    /// one to the secondary slot. TalkingCharacter uses them when the on-stage pair trades the
    /// speaking role.
    /// </summary>
    public void BringUpLeft(Character c)
    {
        c.gameObject.GetComponent<MoveScale>().startCharacterTween(leftPrimaryPosition(), primaryScale());
    }

    public void BringUpRight(Character c)
    {
        c.gameObject.GetComponent<MoveScale>().startCharacterTween(rightPrimaryPosition(), primaryScale());
    }

    public void SendBackLeft(Character c)
    {
        c.gameObject.GetComponent<MoveScale>().startCharacterTween(leftSecondaryPosition(), secondaryScale());
    }

    public void SendBackRight(Character c)
    {
        c.gameObject.GetComponent<MoveScale>().startCharacterTween(rightSecondaryPosition(), secondaryScale());
    }

    /// <summary>
    /// Shifts the current count into previousCharacters. Call this before TalkingCharacter so the
    /// comparison there sees the new count. Calling it twice with the same number makes both fields
    /// equal, which selects the same-count branches.
    /// </summary>
    public void ChangeNumberofCharacters(int number)
    {
        previousCharacters = numberOfCharacters;
        numberOfCharacters = number;
    }

    /// <summary>
    /// Worked order: ChangeOtherCharacter(A) sets other to A. ChangeOtherCharacter(null) then moves
    /// A into previousOtherCharacter and clears other. A later ChangeOtherCharacter(B) leaves
    /// previousOtherCharacter as A, because other was null. So previousOtherCharacter holds the
    /// last non-null other.
    /// </summary>
    public void ChangeOtherCharacter(Character other)
    {
        //If the second character has been set, it now moves into previousOtherCharacter
        if (otherCharacter != null)
        {
            previousOtherCharacter = otherCharacter;
        }
        otherCharacter = other;
    }

    /// <summary>
    /// Stages the characters for a new line. It first shifts speaker and side into the previous
    /// fields, even when talker is null. If the count changed, it branches on the old and new
    /// counts; if not, it branches on how the new speaker and other compare with the previous ones.
    /// The other character goes to the side opposite the speaker, and a null talker hides everyone.
    /// </summary>
    public void TalkingCharacter(Character talker, string position)
    {
        //This sets the current character to the previous character and sets the new character as the current one
        previousTalkingCharacter = talkingCharacter;
        talkingCharacter = talker;
        // Side is shifted together with the speaker, so previousTalkingPosition always describes
        // previousTalkingCharacter.
        previousTalkingPosition = talkingPosition;
        talkingPosition = position;
        if (talkingCharacter != null)
        {
            // This relies on ChangeNumberofCharacters having been called since the last line; see
            // the previousCharacters field.
            if (previousCharacters != numberOfCharacters) //This is if a character is coming in or leaving the scene
            {
                if (numberOfCharacters == 1)
                {
                    // From an empty stage only the new speaker is activated and brought in from
                    // its own side. No previous field is read, which is what lets NoCharacter
                    // reset the stage.
                    if (previousCharacters == 0) //If character not present
                    {
                        if (position == "left")
                        {
                            talkingCharacter.gameObject.SetActive(true);
                            BringInToLeftPrimary(talkingCharacter);
                        }
                        else if (position == "right")
                        {
                            talkingCharacter.gameObject.SetActive(true);
                            BringInToRightPrimary(talkingCharacter);
                        }
                    }
                    else if (previousCharacters == 1)
                    {
                        if (previousTalkingCharacter != talkingCharacter)
                        {
                            if (previousTalkingPosition == "left")
                            {
                                SendOutFromLeft(previousTalkingCharacter);
                                previousTalkingCharacter.gameObject.SetActive(false);
                            }
                            else if (previousTalkingPosition == "right")
                            {
                                SendOutFromRight(previousTalkingCharacter);
                                previousTalkingCharacter.gameObject.SetActive(false);
                            }
                            if (position == "left")
                            {
                                talkingCharacter.gameObject.SetActive(true);
                                BringInToLeftPrimary(talkingCharacter);
                            }
                            else if (position == "right")
                            {
                                talkingCharacter.gameObject.SetActive(true);
                                BringInToRightPrimary(talkingCharacter);
                            }
                        }
                    }
                    else if (previousCharacters == 2)
                    {
                        // Going from two characters to one with a new face: both old characters
                        // leave, each from its own side, and only the new speaker enters. The old
                        // other is taken to stand opposite the old speaker.
                        if (previousTalkingCharacter != talkingCharacter && previousOtherCharacter != talkingCharacter)
                        {
                            if (previousTalkingPosition == "left")
                            {
                                SendOutFromLeft(previousTalkingCharacter);
                                SendOutFromRight(previousOtherCharacter);
                            }
                            else if (previousTalkingPosition == "right")
                            {
                                SendOutFromRight(previousTalkingCharacter);
                                SendOutFromLeft(previousOtherCharacter);
                            }
                            previousTalkingCharacter.gameObject.SetActive(false);
                            previousOtherCharacter.gameObject.SetActive(false);
                            talkingCharacter.gameObject.SetActive(true);
                            if (position == "left")
                            {
                                BringInToLeftPrimary(talkingCharacter);
                            }
                            else if (position == "right")
                            {
                                BringInToRightPrimary(talkingCharacter);
                            }

                        }
                        else if (previousTalkingCharacter == talkingCharacter)
                        {
                            if (previousTalkingPosition == "left")
                            {
                                SendOutFromRight(previousOtherCharacter);
                            }
                            else if (previousTalkingPosition == "right")
                            {
                                SendOutFromLeft(previousOtherCharacter);
                            }
                            previousOtherCharacter.gameObject.SetActive(false);
                        }
                        else if (previousOtherCharacter == talkingCharacter)
                        {
                            if (previousTalkingPosition == "left")
                            {
                                SendOutFromLeft(previousTalkingCharacter);
                                BringUpRight(talkingCharacter);
                            }
                            else if (previousTalkingPosition == "right")
                            {
                                SendOutFromRight(previousTalkingCharacter);
                                BringUpLeft(talkingCharacter);
                            }
                            previousTalkingCharacter.gameObject.SetActive(false);
                        }
                    }                    
                }
                else if (numberOfCharacters == 2)
                {
                    // From an empty stage both characters enter at once: the speaker to primary on
                    // its side and the other to secondary on the opposite side.
                    if (previousCharacters == 0)
                    {
                        if (position == "left")
                        {
                            talkingCharacter.gameObject.SetActive(true);
                            otherCharacter.gameObject.SetActive(true);
                            BringInToLeftPrimary(talkingCharacter);
                            BringInToRightSecondary(otherCharacter);
                        }
                        else if (position == "right")
                        {
                            talkingCharacter.gameObject.SetActive(true);
                            otherCharacter.gameObject.SetActive(true);
                            BringInToRightPrimary(talkingCharacter);
                            BringInToLeftSecondary(otherCharacter);
                        }
                    }
                    else if (previousCharacters == 1)
                    {
                        // The lone speaker keeps talking and the other joins. If the speaker also
                        // changes side it re-enters from the other edge. Example: previous "left",
                        // now "right": it is sent out left, brought in at right primary, and the
                        // other enters at left secondary.
                        if (previousTalkingCharacter == talkingCharacter)
                        {
                            otherCharacter.gameObject.SetActive(true);
                            if (previousTalkingPosition == "left")
                            {
                                if (talkingPosition == "left")
                                {
                                    BringInToRightSecondary(otherCharacter);
                                }
                                else if (talkingPosition == "right")
                                {
                                    SendOutFromLeft(talkingCharacter);
                                    BringInToRightPrimary(talkingCharacter);
                                    BringInToLeftSecondary(otherCharacter);
                                }
                            }
                            else if (previousTalkingPosition == "right")
                            {
                                if (talkingPosition == "left")
                                {
                                    SendOutFromRight(talkingCharacter);
                                    BringInToLeftPrimary(talkingCharacter);
                                    BringInToRightSecondary(otherCharacter);
                                }
                                else if (talkingPosition == "right")
                                {
                                    BringInToLeftSecondary(otherCharacter);
                                }
                            }
                        }
                        else if (previousTalkingCharacter == otherCharacter)
                        {
                            if (talkingPosition == "left")
                            {
                                SendBackRight(otherCharacter);
                                talkingCharacter.gameObject.SetActive(true);
                                BringInToLeftPrimary(talkingCharacter);
                            }
                            else if (talkingPosition == "right") 
                            {
                                SendBackLeft(otherCharacter);
                                talkingCharacter.gameObject.SetActive(true);
                                BringInToRightPrimary(talkingCharacter);
                            }
                        }
                        else
                        {
                            // A new pair replaces the one who spoke alone.
                            if (previousTalkingPosition == "left")
                            {
                                SendOutFromLeft(previousTalkingCharacter);
                            }
                            else if (previousTalkingPosition == "right")
                            {
                                SendOutFromRight(previousTalkingCharacter);
                            }
                            previousTalkingCharacter.gameObject.SetActive(false);
                            talkingCharacter.gameObject.SetActive(true);
                            otherCharacter.gameObject.SetActive(true);
                            if (position == "left")
                            {
                                BringInToLeftPrimary(talkingCharacter);
                                BringInToRightSecondary(otherCharacter);
                            }
                            else if (position == "right")
                            {
                                BringInToRightPrimary(talkingCharacter);
                                BringInToLeftSecondary(otherCharacter);
                            }
                        }
                    }
                    else if (previousCharacters == 2)
                    {
                        if (previousTalkingCharacter == talkingCharacter)
                        {
                            if (previousTalkingPosition == "left")
                            {
                                if (talkingPosition == "left")
                                {
                                    SendOutFromRight(previousOtherCharacter);
                                    previousOtherCharacter.gameObject.SetActive(false);
                                }
                                else if (talkingPosition == "right") 
                                {
                                    SendOutFromRight(previousOtherCharacter);
                                    previousOtherCharacter.gameObject.SetActive(false);
                                    BringUpRight(talkingCharacter);
                                }
                            }
                            else if (previousTalkingPosition == "right")
                            {
                                if (talkingPosition == "left")
                                {
                                    SendOutFromLeft(previousOtherCharacter);
                                    previousOtherCharacter.gameObject.SetActive(false);
                                    BringUpLeft(talkingCharacter);
                                }
                                else if (talkingPosition == "right")
                                {
                                    SendOutFromRight(previousOtherCharacter);
                                    previousOtherCharacter.gameObject.SetActive(false);
                                }
                            }
                        }
                        else if (previousOtherCharacter == talkingCharacter)
                        {
                            if (previousTalkingPosition == "left")
                            {
                                if (talkingPosition == "left")
                                {
                                    SendOutFromLeft(previousTalkingCharacter);
                                    previousTalkingCharacter.gameObject.SetActive(false);
                                    BringUpLeft(talkingCharacter);
                                }
                                else if (talkingPosition == "right") 
                                {
                                    SendOutFromRight(previousTalkingCharacter);
                                    previousTalkingCharacter.gameObject.SetActive(false);
                                    BringUpRight(talkingCharacter);
                                }
                            }
                            else if (previousTalkingPosition == "right")
                            {
                                if (talkingPosition == "left")
                                {
                                    SendOutFromRight(previousTalkingCharacter);
                                    previousTalkingCharacter.gameObject.SetActive(false);
                                    BringUpLeft(talkingCharacter);
                                }
                                else if (talkingPosition == "right")
                                {
                                    SendOutFromRight(previousTalkingCharacter);
                                    previousTalkingCharacter.gameObject.SetActive(false);
                                    BringUpRight(talkingCharacter);
                                }
                            }
                        }
                    }
                }
            }
            else if (numberOfCharacters == 1) //This is if a character is speaking that as not spoken before
            {
                // Count unchanged at one: a different speaker replaces the old one, which leaves
                // from its own side. The same speaker again causes no movement, even on a new
                // side.
                if (previousTalkingCharacter != talkingCharacter)
                {
                    if (previousTalkingPosition == "left")
                    {
                        SendOutFromLeft(previousTalkingCharacter);
                        previousTalkingCharacter.gameObject.SetActive(false);
                    }
                    else if (previousTalkingPosition == "right")
                    {
                        SendOutFromRight(previousTalkingCharacter);
                        previousTalkingCharacter.gameObject.SetActive(false);
                    }
                    talkingCharacter.gameObject.SetActive(true);
                    if (position == "left")
                    {
                        BringInToLeftPrimary(talkingCharacter);
                    }
                    else if (position == "right")
                    {
                        BringInToRightPrimary(talkingCharacter);
                    }
                }
            }
            else if (numberOfCharacters == 2)
            {
                // With two on stage and no count change, the cases are tested in this order: same
                // pair, swapped roles, an entirely new pair, then pairs sharing one character. A
                // swapped pair would also pass the later one-shared checks, so this order and the
                // returns matter.
                if (previousTalkingCharacter == talkingCharacter && previousOtherCharacter == otherCharacter)
                {
                    return; //Nothing needs to happen, we are still the same scene
                }
                else if (previousTalkingCharacter == otherCharacter && previousOtherCharacter == talkingCharacter)
                {
                    //Characters switch place with each other. The previousOther is the previous secondary character and previousTalking is the current primary character.
                    if (position == "left")
                    {
                        // Example: B spoke on the right with A at left secondary, and now A speaks
                        // on the left. A goes up to left primary and B back to right secondary.
                        // Neither is deactivated, since both stay on stage.
                        SendBackRight(otherCharacter);
                        BringUpLeft(talkingCharacter);
                    }
                    else if (position == "right")
                    {
                        SendBackLeft(otherCharacter);
                        BringUpRight(talkingCharacter);
                    }
                    // Returning here keeps the later checks from acting on the same line a second
                    // time.
                    return;
                }
                else if (previousTalkingCharacter != talkingCharacter && previousTalkingCharacter != otherCharacter && previousOtherCharacter != talkingCharacter && previousOtherCharacter != otherCharacter)
                {
                    if (previousTalkingPosition == "left")
                    {
                        SendOutFromLeft(previousTalkingCharacter);
                        SendOutFromRight(previousOtherCharacter);
                    }
                    else if (previousTalkingPosition == "right")
                    {
                        SendOutFromRight(previousTalkingCharacter);
                        SendOutFromLeft(previousOtherCharacter);
                    }
                    previousTalkingCharacter.gameObject.SetActive(false);
                    previousOtherCharacter.gameObject.SetActive(false);
                    talkingCharacter.gameObject.SetActive(true);
                    otherCharacter.gameObject.SetActive(true);
                    if (position == "left")
                    {
                        BringInToLeftPrimary(talkingCharacter);
                        BringInToRightSecondary(otherCharacter);
                    }
                    else if (position == "right")
                    {
                        BringInToRightPrimary(talkingCharacter);
                        BringInToLeftSecondary(otherCharacter);
                    }
                    return;
                }
                else if (previousTalkingCharacter == talkingCharacter) //Check for previousTalk/talk and previous/other secondary
                {
                    // The speaker stays and the other is replaced. The old other leaves from the
                    // side opposite where the speaker stood. If the speaker changes side it is
                    // brought up there, and the new other enters opposite it.
                    if (position == "left")
                    {
                        if (previousTalkingPosition == "left")
                        {
                            SendOutFromRight(previousOtherCharacter);
                            previousOtherCharacter.gameObject.SetActive(false);
                            otherCharacter.gameObject.SetActive(true);
                            BringInToRightSecondary(otherCharacter);
                        }
                        else if (previousTalkingPosition == "right")
                        {
                            SendOutFromLeft(previousOtherCharacter);
                            BringUpLeft(talkingCharacter);
                            previousOtherCharacter.gameObject.SetActive(false);
                            otherCharacter.gameObject.SetActive(true);
                            BringInToRightSecondary(otherCharacter);
                        }
                    }
                    else if (position == "right") 
                    {
                        if (previousTalkingPosition == "left")
                        {
                            SendOutFromRight(previousOtherCharacter);
                            BringUpRight(talkingCharacter);
                            previousOtherCharacter.gameObject.SetActive(false);
                            otherCharacter.gameObject.SetActive(true);
                            BringInToLeftSecondary(otherCharacter);
                        }
                        else if (previousTalkingPosition == "right")
                        {
                            SendOutFromLeft(previousOtherCharacter);
                            previousOtherCharacter.gameObject.SetActive(false);
                            otherCharacter.gameObject.SetActive(true);
                            BringInToLeftSecondary(otherCharacter);
                        }
                    }
                }
                else if (previousTalkingCharacter == otherCharacter)
                {
                    if (position == "left")
                    {
                        if (previousTalkingPosition == "left")
                        {
                            SendBackRight(otherCharacter);
                            SendOutFromRight(previousOtherCharacter);
                            previousOtherCharacter.gameObject.SetActive(false);
                            talkingCharacter.gameObject.SetActive(true);
                            BringInToLeftPrimary(talkingCharacter);
                        }
                        else if (previousTalkingPosition == "right")
                        {
                            SendOutFromLeft(previousOtherCharacter);
                            SendBackRight(otherCharacter);
                            previousOtherCharacter.gameObject.SetActive(false);
                            talkingCharacter.gameObject.SetActive(true);
                            BringInToLeftPrimary(talkingCharacter);
                        }
                    }
                    else if (position == "right")
                    {
                        if (previousTalkingPosition == "left")
                        {
                            SendOutFromRight(previousOtherCharacter);
                            SendBackLeft(otherCharacter);
                            previousOtherCharacter.gameObject.SetActive(false);
                            talkingCharacter.gameObject.SetActive(true);
                            BringInToRightPrimary(talkingCharacter);
                        }
                        else if (previousTalkingPosition == "right")
                        {
                            SendOutFromLeft(previousOtherCharacter);
                            SendBackLeft(otherCharacter);
                            previousOtherCharacter.gameObject.SetActive(false);
                            talkingCharacter.gameObject.SetActive(true);
                            BringInToRightPrimary(talkingCharacter);
                        }
                    }
                }
                else if (previousOtherCharacter == otherCharacter)
                {
                    if (position == "left")
                    {
                        if (previousTalkingPosition == "left")
                        {
                            SendOutFromLeft(previousTalkingCharacter);
                            previousTalkingCharacter.gameObject.SetActive(false);
                            talkingCharacter.gameObject.SetActive(true);
                            BringInToLeftPrimary(talkingCharacter);
                        }
                        else if (previousTalkingPosition == "right")
                        {
                            SendOutFromRight(previousTalkingCharacter);
                            SendBackRight(otherCharacter);
                            previousTalkingCharacter.gameObject.SetActive(false);
                            talkingCharacter.gameObject.SetActive(true);
                            BringInToLeftPrimary(talkingCharacter);
                        }
                    }
                    else if (position == "right")
                    {
                        if (previousTalkingPosition == "left")
                        {
                            SendOutFromLeft(previousTalkingCharacter);
                            SendBackLeft(otherCharacter);
                            previousTalkingCharacter.gameObject.SetActive(false);
                            talkingCharacter.gameObject.SetActive(true);
                            BringInToRightPrimary(talkingCharacter);
                        }
                        else if (previousTalkingPosition == "right")
                        {
                            SendOutFromRight(previousTalkingCharacter);
                            previousTalkingCharacter.gameObject.SetActive(false);
                            talkingCharacter.gameObject.SetActive(true);
                            BringInToRightPrimary(talkingCharacter);
                        }
                    }
                }
                else if (previousOtherCharacter == talkingCharacter)
                {
                    if (position == "left")
                    {
                        if (previousTalkingPosition == "left")
                        {
                            SendOutFromLeft(previousTalkingCharacter);
                            previousTalkingCharacter.gameObject.SetActive(false);
                            BringUpLeft(talkingCharacter);
                            otherCharacter.gameObject.SetActive(true);
                            BringInToRightSecondary(otherCharacter);
                        }
                        else if (previousTalkingPosition == "right")
                        {
                            SendOutFromRight(previousTalkingCharacter);
                            previousTalkingCharacter.gameObject.SetActive(false);
                            BringUpLeft(talkingCharacter);
                            otherCharacter.gameObject.SetActive(true);
                            BringInToRightSecondary(otherCharacter);
                        }
                    }
                    else if (position == "right")
                    {
                        if (previousTalkingPosition == "left")
                        {
                            SendOutFromLeft(previousTalkingCharacter);
                            previousTalkingCharacter.gameObject.SetActive(false);
                            BringUpRight(talkingCharacter);
                            otherCharacter.gameObject.SetActive(true);
                            BringInToLeftSecondary(otherCharacter);
                        }
                        else if (previousTalkingPosition == "right")
                        {
                            SendOutFromRight(previousTalkingCharacter);
                            previousTalkingCharacter.gameObject.SetActive(false);
                            BringUpRight(talkingCharacter);
                            otherCharacter.gameObject.SetActive(true);
                            BringInToLeftSecondary(otherCharacter);
                        }
                    }
                }
            }
        }
        else //if talkingCharacter is null
        {
            // With no speaker, each character in allcharacters gets a zero-time move to the right
            // away spot and is deactivated. Counts and other fields are left as they are.
            foreach (Character c in allcharacters)
            {
                c.transform.GetComponent<MoveScale>().characterTweenOverTime(rightAwayPosition(), awayScale(), 0f);
                c.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Clears the stage. The count becomes 0, so the next ChangeNumberofCharacters(1 or 2) makes
    /// previousCharacters 0 and TalkingCharacter takes an empty-stage branch that reads no previous
    /// fields. Every character is hidden at the right away spot.
    /// </summary>
    public void NoCharacter()
    { //Resets the formation for speakers the next time we change view.
        ChangeNumberofCharacters(0);
        foreach (Character c in allcharacters)
        {
            c.transform.GetComponent<MoveScale>().characterTweenOverTime(rightAwayPosition(), awayScale(), 0f);
            c.gameObject.SetActive(false);
        }
        previousTalkingCharacter = null;
        previousOtherCharacter = null;
        previousTalkingPosition = string.Empty;
    }

    /// <summary>
    /// Maps "left" and "right" to their dialog boxes and anything else, null included, to the
    /// "narration" box. It returns the SayDialog on the chosen object, using the keys filled by
    /// SetAll.
    /// </summary>
    public SayDialog ActiveDialogBox(string position)
    {
        if (position != null)
        {
            if (position == "left")
            {
                GameObject leftDialog;
                dialogBoxes.TryGetValue(position, out leftDialog);
                return leftDialog.GetComponent<SayDialog>();
            }
            else if (position == "right")
            {
                GameObject rightDialog;
                dialogBoxes.TryGetValue(position, out rightDialog);
                return rightDialog.GetComponent<SayDialog>();
            }
            else
            {
                GameObject narrationDialog;
                dialogBoxes.TryGetValue("narration", out narrationDialog);
                return narrationDialog.GetComponent<SayDialog>();
            }
        }
        else
        {
            GameObject narrationDialog;
            dialogBoxes.TryGetValue("narration", out narrationDialog);
            return narrationDialog.GetComponent<SayDialog>();
        }
    }



    /// <summary>
    /// A null view, or one whose object name contains "offscreen" in any case, is replaced by the
    /// View on the object named "Center". Either way the stage is then cleared by NoCharacter,
    /// since every slot position moves with the view.
    /// </summary>
    public void ActiveView(View focus)
    {
        if (focus != null && !focus.gameObject.name.ToLower().Contains("offscreen"))
        { //HAS TO CONTAIN THIS: OR THE GAMEOBJECT OUTSIDE THE LEFT VIEW...
            activeView = focus;
        }
        else
        { //Needed for some reason, when we go back to the center view (restarted), it doesn't have a previous view. So this is needed to say that the view is back to center.
            activeView = GameObject.Find("Center").GetComponent<View>();
        }
        NoCharacter();
    }

    private void Awake()
    {
        // Unity runs Awake once when the component loads, so the lookups exist before any line is
        // staged.
        SetAll();
    }

    /// <summary>
    /// Builds the lookups from scene objects found by name: "Center", "Characters" and
    /// "DialogBoxes". ActiveView runs first, so its NoCharacter call hides the characters in
    /// allcharacters as the array stood before this method rebuilds it.
    /// </summary>
    public void SetAll()
    {
        ActiveView(GameObject.Find("Center").GetComponent<View>());

        //Set up Character dictionary and get all the characters you would need for the scene
        Transform charactersTransform = GameObject.Find("Characters").transform;
        // The true argument includes inactive children. This is needed because characters are kept
        // inactive while off stage.
        allcharacters = charactersTransform.GetComponentsInChildren<Fungus.Character>(true);
        foreach (Character c in allcharacters)
        {
            // Only the first character per NameText is indexed, placed and deactivated. Later ones
            // with the same name stay in allcharacters only.
            if (!characters.ContainsKey(c.NameText))
            {
                characters.Add(c.NameText, c);
                //CHARACTERS START OUTSIDE OF SCENE
                if (c.NameText.ToLower() == "you")
                {
                    // The character named "you", in any case, starts at local x -3.6 and every
                    // other character at 3.6, the same distance the away positions use.
                    c.gameObject.transform.localPosition = new Vector3(-3.6f, 0f, 0f);
                }
                else
                {
                    c.gameObject.transform.localPosition = new Vector3(3.6f, 0f, 0f);
                }
                c.gameObject.SetActive(false); //Just in case
            }
        }

        //Collect the dialog boxes
        GameObject dialogBoxesGameObject = GameObject.Find("DialogBoxes");
        // Each child is sorted by its lowercased name, checked for "right", then "left", then
        // "narration". A name containing both "right" and "left" counts as right. Only the first
        // match per key is stored, and every child is hidden whether it matched or not.
        for (int i = 0; i < dialogBoxesGameObject.transform.childCount; i++)
        {
            if (dialogBoxesGameObject.transform.GetChild(i).gameObject.name.ToLower().Contains("right"))
            {
                if (!dialogBoxes.ContainsKey("right"))
                {
                    dialogBoxes.Add("right", dialogBoxesGameObject.transform.GetChild(i).gameObject);
                }
            }
            else if (dialogBoxesGameObject.transform.GetChild(i).gameObject.name.ToLower().Contains("left"))
            {
                if (!dialogBoxes.ContainsKey("left"))
                {
                    dialogBoxes.Add("left", dialogBoxesGameObject.transform.GetChild(i).gameObject);
                }
            }
            else if (dialogBoxesGameObject.transform.GetChild(i).gameObject.name.ToLower().Contains("narration"))
            {
                if (!dialogBoxes.ContainsKey("narration"))
                {
                    dialogBoxes.Add("narration", dialogBoxesGameObject.transform.GetChild(i).gameObject);
                }
            }
            dialogBoxesGameObject.transform.GetChild(i).gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// allcharacters is emptied before SetAll, so the NoCharacter call inside SetAll touches no
    /// characters. SetAll then rescans the scene and fills fresh dictionaries.
    /// </summary>
    public void ResetAll()
    {
        talkingCharacter = null;
        activeView = null;
        allcharacters = new Character[0];
        characters.Clear(); //Removes the content in the dictionary
        characters = new Dictionary<string, Character>();
        dialogBoxes.Clear();
        dialogBoxes = new Dictionary<string, GameObject>();
        SetAll();
    }
}
