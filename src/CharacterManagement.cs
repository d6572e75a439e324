/*
 * Stages one or two dialogue characters in a Fungus scene and picks which dialog box speaks.
 * Characters stand at left or right spots, primary or secondary, measured from the focused View.
 * Before each line, callers set the count with ChangeNumberofCharacters and the listener with
 * ChangeOtherCharacter, then call TalkingCharacter. That method compares the new speaker,
 * listener, count and side with the previous ones, and moves characters in, out, up or back
 * through their MoveScale component. Every position helper reads activeView, so changing the view
 * through ActiveView clears the stage. Start measures the screen ratio, and SetAll collects
 * characters and dialog boxes by scene object names.
 */
using UnityEngine;
using Fungus;
using System.Collections.Generic;

public class CharacterManagement : MonoBehaviour {

    /* Number of characters currently on screen. */
    public int numberOfCharacters;
    /* Number of characters on screen before latest update.*/
    public int previousCharacters;
    /* The character talking in the new screen. */
    public Character talkingCharacter;
    /* The character talking in the last scene.*/
    public Character previousTalkingCharacter;
    /* The other character being talked about or listening in*/
    public Character otherCharacter;
    /* The other character that might have participated in the last scene.*/
    public Character previousOtherCharacter;
    /* The focus of the scene. */
    public View activeView;
    /* All the characters of the world. */
    public Character[] allcharacters;
    /// <summary>
    /// Maps each NameText to the first Character with that name found under the Characters object;
    /// SetAll fills it and skips later duplicates.
    /// </summary>
    public Dictionary<string, Character> characters = new Dictionary<string, Character>();
    /// <summary>
    /// Holds at most one GameObject for each of the keys "left", "right" and "narration". SetAll
    /// fills it from the children of DialogBoxes, and ActiveDialogBox reads it.
    /// </summary>
    public Dictionary<string, GameObject> dialogBoxes = new Dictionary<string, GameObject>();
    /* The position of the character talking in this scene. */
    private string talkingPosition;
    /* The position of the character talking in the last scene.*/
    private string previousTalkingPosition;
    /// <summary>
    /// Screen height divided by width, set once in Start. At 1.9 or above the helpers switch to
    /// smaller scales and tighter positions. It is 0 until Start runs, so earlier calls get the
    /// larger values.
    /// </summary>
    private float ratio;


    /*Starting position and scale of characters that are no longer participating in the scene */   
    public Vector3 awayScaleLeft()
    {
        // The negative x scale mirrors the sprite for the left side; the right side uses the same
        // size unflipped.
        return new Vector3(-0.2f, 0.2f, 0.2f);
    }
    public Vector3 awayScaleRight()
    {
        return new Vector3(0.2f, 0.2f, 0.2f);
    }
    /******************************POSITIONS*************************************/

    /*POSITIONS*/
    /*First and second position of the left character*/
    public Vector3 primaryScaleLeft()
    {
        // Example: a 1080 by 1920 portrait screen gives 1920 / 1080 ≈ 1.78, so the 0.4 scale is
        // used; 1080 by 2340 gives ≈ 2.17, so 0.35 is used.
        if (ratio >= 1.9f)
        {
            return new Vector3(-0.35f, 0.35f, 0.35f);
        }
        return new Vector3(-0.4f, 0.4f, 0.4f);
    }
    /* First and second position of the right character */
    public Vector3 primaryScaleRight()
    {
        // Mirrors primaryScaleLeft with a positive x scale, so the right character is not flipped.
        if (ratio >= 1.9f)
        {
            return new Vector3(0.35f, 0.35f, 0.35f);
        }
        return new Vector3(0.4f, 0.4f, 0.4f);
    }
    /*First and second position of the left character*/
    public Vector3 secondaryScaleLeft()
    {
        // Secondary spots use three quarters of the primary scale (0.3 against 0.4, 0.27 against
        // 0.35), so the listener looks smaller than the speaker.
        if (ratio >= 1.9f)
        {
            return new Vector3(-0.27f, 0.27f, 0.27f);
        }
        return new Vector3(-0.3f, 0.3f, 0.3f);
    }
    /* First and second position of the right character */
    public Vector3 secondaryScaleRight()
    {
        if (ratio >= 1.9f)
        {
            return new Vector3(0.27f, 0.27f, 0.27f);
        }
        return new Vector3(0.3f, 0.3f, 0.3f);
    }
    /* Position of the left character slightly off-screen*/
    public Vector3 leftAwayPosition()
    {
        // Only the x follows the active view. Example: a view at x = 10 gives a left away position
        // of (6.4, 0, 0). activeView must be set before any position helper is called.
        return new Vector3(activeView.transform.position.x-3.6f, 0, 0);
    }
    /* Position of the right character slightly off-screen*/
    public Vector3 rightAwayPosition()
    {
        // Same offset as the left side, mirrored; a view at x = 10 gives (13.6, 0, 0).
        return new Vector3(activeView.transform.position.x+3.6f, 0, 0);
    }
    /* First position of left character in a scene */
    public Vector3 leftPrimaryPosition()
    {
        // Primary spots sit low and near the view center; tall screens pull them 0.1 closer to the
        // center and 0.2 higher.
        if (ratio >= 1.9f)
        {
            return new Vector3(activeView.transform.position.x - 0.6f, -0.7f, 0);
        }
        return new Vector3(activeView.transform.position.x - 0.7f, -0.9f, 0);
    }
    /* First position of right character in a scene*/
    public Vector3 rightPrimaryPosition()
    {
        if (ratio >= 1.9f)
        {
            // Example: a view at x = 2 puts the right primary spot at (2.6, -0.7, 0) on a tall
            // screen, otherwise at (2.7, -0.9, 0).
            return new Vector3(activeView.transform.position.x + 0.6f, -0.7f, 0);
        }
        return new Vector3(activeView.transform.position.x + 0.7f, -0.9f, 0);
    }
    /* Second position of left character in a scene*/
    public Vector3 leftSecondaryPosition()
    {
        // Secondary spots sit farther from the center and higher than primary ones, so a listener
        // stands above and outside the speaker.
        if (ratio >= 1.9f)
        {
            return new Vector3(activeView.transform.position.x - 0.8f, 0.5f, 0);
        }
        return new Vector3(activeView.transform.position.x - 1f, 0.3f, 0);
    }
    /* Second position of right character in a scene*/
    public Vector3 rightSecondaryPosition()
    {
        if (ratio >= 1.9f)
        {
            return new Vector3(activeView.transform.position.x + 0.8f, 0.5f, 0);
        }
        // Example: a view at x = 2 on a normal screen gives (3, 0.3, 0), which is 0.3 farther out
        // and 1.2 higher than the right primary spot.
        return new Vector3(activeView.transform.position.x + 1f, 0.3f, 0);
    }

    /******************************CHARACTER BEHAVIOR**************************/
     
    /*GENERAL CHARACTER MOVEMENTS*/

    /* Bring character to primary position to the left */
    public void BringInToLeftPrimary(Character c)
    {
        // Both calls go to the character's MoveScale component. The first asks for the left away
        // pose with a time of 0, the second for the left primary pose with a time of 0.2, so the
        // character comes in from the side it will stand on. All four BringInTo methods work this
        // way.
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(leftAwayPosition(), awayScaleLeft(), 0);
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(leftPrimaryPosition(), primaryScaleLeft(), 0.2f);
    }

    /* Bring character to secondary position to the left */
    public void BringInToLeftSecondary(Character c)
    {
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(leftAwayPosition(), awayScaleLeft(), 0);
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(leftSecondaryPosition(), secondaryScaleLeft(), 0.2f);
    }

    /* Bring character to primary position to the right */
    public void BringInToRightPrimary(Character c)
    {
        // The same two-step entrance, starting from the right away pose.
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(rightAwayPosition(), awayScaleRight(), 0);
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(rightPrimaryPosition(), primaryScaleRight(), 0.2f);
    }

    /* Bring character to secondary position to the right */
    public void BringInToRightSecondary(Character c)
    {
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(rightAwayPosition(), awayScaleRight(), 0);
        c.gameObject.GetComponent<MoveScale>().characterTweenOverTime(rightSecondaryPosition(), secondaryScaleRight(), 0.2f);
    }

    /* Send character out of the screen on the left. */
    public void SendOutFromLeft(Character c)
    {
        // Unlike the BringInTo methods, this makes a single startCharacterTween call with no away
        // pose requested first and no time passed. TalkingCharacter usually deactivates the
        // character right after.
        c.gameObject.GetComponent<MoveScale>().startCharacterTween(leftAwayPosition(), awayScaleLeft());
    }

    /* Send character out of the screen to the right. */
    public void SendOutFromRight(Character c)
    {
        c.gameObject.GetComponent<MoveScale>().startCharacterTween(rightAwayPosition(), awayScaleRight());
    }

    /* Bring character up to primary position on the left. */
    public void BringUpLeft(Character c)
    {
        // Used when a character already on screen becomes the speaker; it goes to the left primary
        // spot with no off-screen start.
        c.gameObject.GetComponent<MoveScale>().startCharacterTween(leftPrimaryPosition(), primaryScaleLeft());
    }

    /* Bring character up to priamry position on the right. */
    public void BringUpRight(Character c)
    {
        c.gameObject.GetComponent<MoveScale>().startCharacterTween(rightPrimaryPosition(), primaryScaleRight());
    }

    /* Send character back to a secondary position on the screen to the left. */
    public void SendBackLeft(Character c)
    {
        // Used when a character already on screen steps back to listen, moving it to the smaller,
        // higher left secondary spot.
        c.gameObject.GetComponent<MoveScale>().startCharacterTween(leftSecondaryPosition(), secondaryScaleLeft());
    }

    /* Send character back to a secondary position on the sreen to the right. */
    public void SendBackRight(Character c)
    {
        c.gameObject.GetComponent<MoveScale>().startCharacterTween(rightSecondaryPosition(), secondaryScaleRight());
    }

    /*Keeps track of the number of characters.*/
    public void ChangeNumberofCharacters(int number)
    {
        // TalkingCharacter compares these two values, so call this before it for each new line.
        // Example: after NoCharacter, calling this with 1 gives previous 0 and current 1, which
        // brings the speaker in from off-screen.
        previousCharacters  = numberOfCharacters;
        numberOfCharacters = number;
    }

    /// <summary>
    /// Call before TalkingCharacter when two characters are shown, since the two-character branches
    /// read both otherCharacter and previousOtherCharacter.
    /// </summary>
    public void ChangeOtherCharacter(Character other){
        // The old listener is saved only when it is not null. Example: setting A, then null, then
        // B leaves previousOtherCharacter as A after the null call and still A after B.
        if (otherCharacter != null){
            previousOtherCharacter = otherCharacter;
        }
        otherCharacter = other;
    }

    /* Keeps track of the character that is talking in this speech and sets up the character's 
    * position. 
    */
    public void TalkingCharacter(Character talker, string position)
    {
        // The old speaker and side are saved before the new ones are stored, so every branch below
        // compares current against previous. Only the exact strings "left" and "right" match a
        // placement branch.
        previousTalkingCharacter = talkingCharacter;
        talkingCharacter = talker;
        previousTalkingPosition = talkingPosition;
        talkingPosition = position;

        // A null speaker skips all staging and hides every character in the final else.
        if(talkingCharacter!= null)
        {
            // A count of 0 hides everyone, whoever is talking.
            if (numberOfCharacters == 0)
            {
                foreach (Character c in allcharacters)
                {
                    // Each character is given the right away pose with a time of 0 and then
                    // deactivated.
                    c.transform.GetComponent<MoveScale>().characterTweenOverTime(rightAwayPosition(), awayScaleRight(), 0 );
                    c.gameObject.SetActive(false);
                }
            }

            else if (previousCharacters != numberOfCharacters)
            {
                if (numberOfCharacters == 1)
                {
                    if (previousCharacters == 0)
                    {
                        // The stage was empty, so the lone speaker is activated and brought in on
                        // its side.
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

                        // Going from two to one with a speaker who held neither role: the old
                        // speaker exits on its previous side and the old listener exits on the
                        // other.
                        if (previousTalkingCharacter != talkingCharacter && previousOtherCharacter != talkingCharacter)
                        {
                            if (previousTalkingPosition == "left")
                            {
                                SendOutFromLeft(previousTalkingCharacter);
                                // The old listener stood opposite the previous speaker and leaves
                                // on that side.
                                SendOutFromRight(previousOtherCharacter);
                            }
                            else if (previousTalkingPosition == "right")
                            {
                                SendOutFromRight(previousTalkingCharacter);
                                SendOutFromLeft(previousOtherCharacter);
                            }

                            // These run whatever the previous side was, and the new speaker is
                            // activated before its entrance.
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
                            // The speaker keeps its place; only the old listener leaves, on the
                            // side opposite the previous speaker.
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
                            // The old listener becomes the lone speaker. The old speaker exits on
                            // its side, and the new speaker is brought up to primary on the side
                            // it already stood on as listener, regardless of position.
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
                    if(previousCharacters == 0)
                    {
                        // From an empty stage to two: the speaker enters at primary on position's
                        // side.
                        if (position == "left")
                        {
                            talkingCharacter.gameObject.SetActive(true);
                            // Both are activated before their entrances; the listener takes the
                            // secondary spot on the opposite side.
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

                    // From one character to two.
                    if (previousCharacters == 1)
                    {
                        // The speaker is unchanged, so only the listener is added. If the speaker
                        // keeps its side, the listener enters at secondary on the other side.
                        if(previousTalkingCharacter == talkingCharacter)
                        {
                            otherCharacter.gameObject.SetActive(true);
                            if(previousTalkingPosition == "left")
                            {
                                if (talkingPosition == "left")
                                {
                                    // The speaker stays on the left, so only the listener comes
                                    // in, at right secondary.
                                    BringInToRightSecondary(otherCharacter);
                                }
                                else if( talkingPosition == "right")
                                {
                                    // The speaker switches from left to right: it is sent out on
                                    // the left, brought in again from the right to right primary,
                                    // and the listener enters at left secondary.
                                    SendOutFromLeft(talkingCharacter);
                                    BringInToRightPrimary(talkingCharacter);
                                    BringInToLeftSecondary(otherCharacter);
                                }
                            }
                            else if(previousTalkingPosition == "right")
                            {
                                if (talkingPosition == "left")
                                {
                                    SendOutFromRight(talkingCharacter);
                                    BringInToLeftPrimary(talkingCharacter);
                                    BringInToRightSecondary(otherCharacter);
                                }
                                else if( talkingPosition == "right")
                                {
                                    BringInToLeftSecondary(otherCharacter);
                                }
                            }
                        }
                        else if (previousTalkingCharacter == otherCharacter)
                        {
                            // The previous lone speaker becomes listener. It is sent back to the
                            // secondary spot opposite position, and the new speaker is activated
                            // and enters at primary on position's side. The listener is not
                            // reactivated here because it was already on stage.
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
                            // The old speaker is hidden whichever side it left from, and both
                            // newcomers are activated before their entrances.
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
                            else if(previousTalkingPosition == "right")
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
                        else if(previousOtherCharacter == talkingCharacter)
                        {
                            if (previousTalkingPosition == "left")
                            {
                                if (talkingPosition == "left")
                                {
                                    SendOutFromLeft(previousTalkingCharacter);
                                    previousTalkingCharacter.gameObject.SetActive(false);
                                    SendOutFromRight(talkingCharacter);
                                    BringUpLeft(talkingCharacter);
                                }
                                else if (talkingPosition == "right")
                                {
                                    SendOutFromRight(previousTalkingCharacter);
                                    previousTalkingCharacter.gameObject.SetActive(false);
                                    SendOutFromRight(talkingCharacter);
                                    BringUpRight(talkingCharacter);
                                }
                            }
                            else if(previousTalkingPosition == "right")
                            {
                                if (talkingPosition == "left")
                                {
                                    SendOutFromRight(previousTalkingCharacter);
                                    previousTalkingCharacter.gameObject.SetActive(false);
                                    SendOutFromLeft(talkingCharacter);
                                    BringUpLeft(talkingCharacter);
                                }
                                else if (talkingPosition == "right")
                                {
                                    SendOutFromRight(previousTalkingCharacter);
                                    previousTalkingCharacter.gameObject.SetActive(false);
                                    SendOutFromLeft(talkingCharacter);
                                    BringUpRight(talkingCharacter);

                                }
                            }
                        }
                    }

                }
            }
            else if (numberOfCharacters == 1)
            {
                // The count stays at one. Nothing moves when the same character speaks again, even
                // on a different side. A new speaker replaces the old one, which exits through its
                // previous side and is hidden.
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

                    // The new speaker is activated before its entrance.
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
                // The count stays at two. The same pair in the same roles needs no movement, so
                // this branch is empty. This test and the swap test come first, so each later
                // branch that matches only one character knows the pair as a whole has changed.
                if (previousTalkingCharacter == talkingCharacter && previousOtherCharacter == otherCharacter)
                {
                   
                }

                else if (previousTalkingCharacter == otherCharacter && 
                    previousOtherCharacter == talkingCharacter)
                {
                    // Roles swap: the listener moves back to secondary opposite position, and the
                    // speaker moves up to primary on position's side. Both stay active.
                    if (position == "left")
                    {
                        SendBackRight(otherCharacter);
                        BringUpLeft(talkingCharacter);
                    }
                    else if (position == "right")
                    {
                        SendBackLeft(otherCharacter);
                        BringUpRight(talkingCharacter);
                    }
                }

                else if(previousTalkingCharacter != talkingCharacter && previousTalkingCharacter != otherCharacter
                    && previousOtherCharacter != talkingCharacter  && previousOtherCharacter!= otherCharacter)
                {
                    // Neither new character was on stage, so the old pair leaves and the new pair
                    // enters with the speaker at primary on position's side.
                    if (previousTalkingPosition == "left")
                    {
                        // Example: with A speaking on the left and B listening on the right, A
                        // exits left and B exits right, then both are hidden.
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
                }

                else if (previousTalkingCharacter == talkingCharacter)
                {
                    // Same speaker, new listener. The old listener stood opposite the previous
                    // speaker and exits that way. If the speaker switches sides it is brought up
                    // on the new side, and the new listener enters at secondary on the other side.
                    if (position == "left")
                    {
                        if (previousTalkingPosition == "left")
                        {
                            // The old listener stood on the right and exits there; the new
                            // listener then enters the same right secondary spot.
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
                    // The previous speaker stays on as listener and a new speaker arrives. The old
                    // speaker is sent back opposite position, the old listener exits on its side,
                    // and the new speaker enters at primary on position's side.
                    if (position == "left")
                    {
                        if (previousTalkingPosition == "left")
                        {
                            // Example: A spoke on the left with B listening on the right; now C
                            // speaks on the left with A listening. A goes back to right secondary,
                            // B exits right, and C enters at left primary.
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

                    else if(position == "right")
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

                else if(previousOtherCharacter == otherCharacter)
                {
                    // Same listener, new speaker. The old speaker exits on its side. The listener
                    // is sent back only when the side flips, so it stays opposite the new speaker.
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

                else if(previousOtherCharacter == talkingCharacter)
                {
                    // The previous listener now speaks with a new listener. The old speaker exits
                    // on its side, the new speaker is brought up on position's side, and the new
                    // listener enters at secondary opposite.
                    if(position == "left")
                    {
                        if (previousTalkingPosition == "left")
                        {
                            // The new speaker is already on stage from its time as listener, so
                            // only the new listener is activated.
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

                    else if(position == "right")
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
        else
        {
            // Reached when the speaker is null. Every character gets the right away pose with a
            // time of 0 and is deactivated, as in the count-0 case.
            foreach (Character c in allcharacters)
            {
                c.transform.GetComponent<MoveScale>().characterTweenOverTime(rightAwayPosition(), awayScaleRight(), 0);
                c.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the stage and sets the count to 0, so a following ChangeNumberofCharacters(1) or (2)
    /// takes the entrance-from-empty branch.
    /// </summary>
    public void NoCharacter()
    {
        ChangeNumberofCharacters(0);
        foreach (Character c in allcharacters)
        {
            c.transform.GetComponent<MoveScale>().characterTweenOverTime(rightAwayPosition(), awayScaleRight(), 0);
            c.gameObject.SetActive(false);
        }
        // The next TalkingCharacter call overwrites the previous talking fields at its start.
        // previousOtherCharacter stays null until ChangeOtherCharacter is called while
        // otherCharacter is not null.
        previousTalkingCharacter = null;
        previousOtherCharacter = null;
        previousTalkingPosition = string.Empty;

    }

    /****************DIALOG BOXES************/
    /*
     * Determines which of the three dialog boxes should be active. 
     */
    public SayDialog ActiveDialogBox(string position)
    {
        // A null position, or anything other than exactly "left" or "right", gets the "narration"
        // box. The comparisons are case-sensitive, so "Left" also gets narration.
        if(position == null)
        {
            GameObject go;
            // go stays null if the key is missing, so a child whose name matches each key must
            // exist under DialogBoxes.
            dialogBoxes.TryGetValue("narration", out go);
            return go.GetComponent<SayDialog>();
        }
        else if(position == "left")
        {
            GameObject go;
            dialogBoxes.TryGetValue(position, out go);
            return go.GetComponent<SayDialog>();
        }
        else if( position == "right")
        {
            GameObject go;
            dialogBoxes.TryGetValue(position, out go);
            return go.GetComponent<SayDialog>();
        }
        else
        {
            GameObject go;
            dialogBoxes.TryGetValue("narration", out go);
            return go.GetComponent<SayDialog>();
        }
        
    }

    /*FOCUS*/
    /*
     * To make sure focus of scene is changed correctly. 
     */
    public void ActiveView(View focus)
    {
        // A null focus, or one whose object name contains "offscreen" in any letter case, is
        // replaced by the object named Center.
        if (focus != null && !(focus.gameObject.name.ToLower().Contains("offscreen")))
        {
            activeView = focus;
            
        }
        else
        {
            activeView = GameObject.Find("Center").GetComponent<View>();

        }
        // All positions are computed from activeView's x, so the stage is cleared on every view
        // change and characters must be staged again.
        NoCharacter();

    }

    /******************SETUP****************/
    void Start()
    {
        // The cast makes the division floating-point; integer division would turn 1920 / 1080 into
        // 1 instead of about 1.78.
        ratio = (float)Screen.height / Screen.width;
        
        SetAll();
    }

    /*
     * This Method gets all the parts that need to be initiated. 
     */
    public void SetAll()
    {
        // The view is set first, so activeView is valid before any position helper runs.
        ActiveView(GameObject.Find("Center").GetComponent<View>());

        // The true argument includes inactive children, which matters because characters are
        // deactivated below and whenever the stage is cleared.
        allcharacters =
            GameObject.Find("Characters").transform.GetComponentsInChildren<Character>(true);
        foreach (Character c in allcharacters)
        {
            // Only the first character for each NameText is registered, positioned and hidden
            // here; later duplicates remain in allcharacters.
            if (!characters.ContainsKey(c.NameText))
            {
                characters.Add(c.NameText, c);
                
                // A character named "you" in any letter case starts at local x -3.6, the same
                // offset leftAwayPosition uses; all others start at +3.6, like rightAwayPosition.
                if (c.NameText.ToLower() == "you")
                {
                    c.gameObject.transform.localPosition = new Vector3(-3.6f, 0, 0);
                }
                else
                {
                    c.gameObject.transform.localPosition = new Vector3(3.6f, 0, 0);
                }
                c.gameObject.SetActive(false);
            }
        }


        GameObject dialogs = GameObject.Find("DialogBoxes");
        // Children are matched by lowercased name, so letter case does not matter.
        for (int i = 0; i < dialogs.transform.childCount; i++)
        {
            // "right" is tested before "left", so a name containing both is filed as right; for
            // each key only the first matching child is kept.
            if (dialogs.transform.GetChild(i).gameObject.name.ToLower().Contains("right"))
            {
                if (!dialogBoxes.ContainsKey("right"))
                {
                    dialogBoxes.Add("right", dialogs.transform.GetChild(i).gameObject);
                }
            }
            else if (dialogs.transform.GetChild(i).gameObject.name.ToLower().Contains("left"))
            {
                if (!dialogBoxes.ContainsKey("left"))
                {
                    dialogBoxes.Add("left", dialogs.transform.GetChild(i).gameObject);
                }
            }
            else if (dialogs.transform.GetChild(i).gameObject.name.ToLower().Contains("narration"))
            {
                if (!dialogBoxes.ContainsKey("narration"))
                {
                    dialogBoxes.Add("narration", dialogs.transform.GetChild(i).gameObject);
                }
            }

            // Every child is deactivated, whether or not it matched a key.
            dialogs.transform.GetChild(i).gameObject.SetActive(false);
        }

    }

    /* if the character management needs to be reset*/
    public void ResetAll()
    {
        // The character array is emptied and both dictionaries are replaced, then SetAll refills
        // them from the scene. Fields such as numberOfCharacters and otherCharacter keep their
        // values.
        talkingCharacter = null;
        activeView = null;
        allcharacters = new Character[0]; 
        characters.Clear();
        characters = new Dictionary<string, Character>();
        dialogBoxes.Clear();
        dialogBoxes = new Dictionary<string, GameObject>();
        SetAll();
    }

}
