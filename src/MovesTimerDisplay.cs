/*
 * Each frame, while the shared movesTimerStart flag is set, shows the message and countdown texts
 * with MovesTimer's formatted time, and otherwise hides and empties them.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovesTimerDisplay : MonoBehaviour
{
    MovesTimer movestimerScript;
    public Text messagetext;
    public Text timertext;
    void Awake()
    {

        // Needs a MovesTimer to exist when this object wakes.
        movestimerScript = FindObjectOfType<MovesTimer>();
    }
    void Update()
    {
        if (GameConstants.movesTimerStart)
        {
            messagetext.gameObject.SetActive(true);
            timertext.gameObject.SetActive(true);
            timertext.text = movestimerScript.TimerCountDown();
        }
        else
        {
            messagetext.gameObject.SetActive(false);
            timertext.gameObject.SetActive(false);
            timertext.text = string.Empty;
        }
    }
}
