using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A text-message bubble under the Canvas; ClearTextMessages empties and removes them all.
/// </summary>
public class TextDialog : MonoBehaviour
{
	public void ClearTextDialog()
	{
		GetComponentInChildren<Text>(true).text = "";
	}
}
