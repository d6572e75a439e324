using UnityEngine;

/// <summary>
/// Keeps the story's saved checkpoint. One instance lives across scenes.
/// </summary>
public class SaveScript : MonoBehaviour
{
	public static SaveScript instance;

	void Awake()
	{
		if(instance)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// Clears the current story's checkpoint, so GameConstants.LastSavedScene reads its default
	/// again.
	/// </summary>
	public void DeleteSaves()
	{
		PlayerPrefs.DeleteKey("LastSavedScene" + GameConstants.currentStoryNumber);
		PlayerPrefs.Save();
	}
}
