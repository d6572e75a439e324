using UnityEngine;

/// <summary>
/// The story scene's script. It holds the scene's out-of-coins popup, which the in-game dress
/// selection shows when the coins fall short of an outfit's price.
/// </summary>
public class StoryScript : MonoBehaviour {

    public GameObject outOfCoinsPopup;
}
