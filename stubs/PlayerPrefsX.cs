// Stand-in for the PlayerPrefsX script: bools as int 1/0, and each int or string array as one
// PlayerPrefs string holding a JSON array. A missing array key reads as an empty array.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool(string name, bool defaultValue)
	{
		if (!PlayerPrefs.HasKey(name))
			return defaultValue;
		return PlayerPrefs.GetInt(name) == 1;
	}

	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	public static int[] GetIntArray(string key)
	{
		if (!PlayerPrefs.HasKey(key))
			return new int[0];
		return JsonSerializer.Deserialize<int[]>(PlayerPrefs.GetString(key));
	}

	public static void SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(intArray));
	}

	public static string[] GetStringArray(string key)
	{
		if (!PlayerPrefs.HasKey(key))
			return new string[0];
		return JsonSerializer.Deserialize<string[]>(PlayerPrefs.GetString(key));
	}

	public static void SetStringArray(string key, string[] stringArray)
	{
		PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray));
	}
}
