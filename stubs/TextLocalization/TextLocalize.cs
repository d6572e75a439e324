// Stand-in for the TextLocalization plug-in's TextLocalize component: while enabled, its key's
// text in the selected language is in the Text on its object.
using UnityEngine;
using UnityEngine.UI;

public class TextLocalize : MonoBehaviour
{
	public string key;

	void OnEnable()
	{
		Localize();
	}

	internal void Localize()
	{
		GetComponent<Text>().text = TextLocalization.Get(key);
	}
}
