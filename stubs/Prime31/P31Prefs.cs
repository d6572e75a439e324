// Stand-in for Prime31's P31Prefs: the same keys and values kept through UnityEngine.PlayerPrefs
// (bools as int 1/0).
using UnityEngine;

namespace Prime31
{
	public static class P31Prefs
	{
		public static bool hasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}

		public static int getInt(string key, int defaultValue = 0)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void setInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		// A missing key reads as "".
		public static string getString(string key)
		{
			return PlayerPrefs.GetString(key, "");
		}

		public static void setString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}

		public static float getFloat(string key, float defaultValue)
		{
			return PlayerPrefs.GetFloat(key, defaultValue);
		}

		// A missing key reads as false.
		public static bool getBool(string key)
		{
			return PlayerPrefs.GetInt(key, 0) == 1;
		}

		public static void setBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}
	}
}
