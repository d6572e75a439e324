using System.Collections.Generic;
using SimpleJSON;

/* A very simple save file containing a dictionary that holds the game's values */
[System.Serializable]
public class GameSaveData
{
	/// <summary>
	/// Values are stored by name as object, and the dictionary is created with the instance, so it
	/// is never null.
	/// </summary>
	public Dictionary<string, object> gameValues = new Dictionary<string, object>();
}
