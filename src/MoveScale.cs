using UnityEngine;

/// <summary>
/// Sits on a character and moves it to a target world position and local scale over a given time,
/// frame by frame from where it stood when the tween began. A time of 0 puts it there at once, and
/// a new tween replaces the one running.
/// </summary>
public class MoveScale : MonoBehaviour {

    /* Tween time of startCharacterTween: the entrance time the staging scripts use. */
    private const float tweenTime = 0.2f;

    private Vector3 startPosition;
    private Vector3 startScale;
    private Vector3 targetPosition;
    private Vector3 targetScale;
    private float duration;
    private float elapsed;
    private bool isTweening;

    /* Moves and scales the character to the targets over time seconds; 0 or less applies them now. */
    public void characterTweenOverTime(Vector3 position, Vector3 scale, float time)
    {
        if (time <= 0)
        {
            isTweening = false;
            transform.position = position;
            transform.localScale = scale;
            return;
        }
        startPosition = transform.position;
        startScale = transform.localScale;
        targetPosition = position;
        targetScale = scale;
        duration = time;
        elapsed = 0;
        isTweening = true;
    }

    /* Moves and scales the character to the targets over tweenTime. */
    public void startCharacterTween(Vector3 position, Vector3 scale)
    {
        characterTweenOverTime(position, scale, tweenTime);
    }

    void Update()
    {
        if (!isTweening)
        {
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed >= duration)
        {
            isTweening = false;
            transform.position = targetPosition;
            transform.localScale = targetScale;
        }
        else
        {
            transform.position = Vector3.Lerp(startPosition, targetPosition, elapsed / duration);
            transform.localScale = Vector3.Lerp(startScale, targetScale, elapsed / duration);
        }
    }
}
