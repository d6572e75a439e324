// Stand-in for the TextLocalization plug-in: Init loads the game's text table from
// Resources/Localization.csv next to the Game assembly (a header "key,EN,ES,PT,FR,IT", then one
// row per key) and selects its first language; SelectLanguage picks a language column and
// refreshes every enabled TextLocalize.
using System;
using System.Collections.Generic;
using System.IO;

public static class TextLocalization
{
	static string[] languages = new string[0];
	static Dictionary<string, string[]> texts = new Dictionary<string, string[]>();
	static string language = "EN";

	public static void Init()
	{
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv"));
		languages = lines[0].Split(',');
		language = languages[1];
		texts.Clear();
		for (int i = 1; i < lines.Length; i++)
		{
			string[] cells = lines[i].Split(',');
			texts[cells[0]] = cells;
		}
	}

	public static void SelectLanguage(string code)
	{
		language = code;
		foreach (TextLocalize text in UnityEngine.Object.FindObjectsOfType<TextLocalize>())
		{
			if (text.enabled)
				text.Localize();
		}
	}

	/// <summary>The key's text in the selected language; a key not in the table reads as itself.</summary>
	internal static string Get(string key)
	{
		string[] cells;
		if (!texts.TryGetValue(key, out cells))
			return key;
		return cells[Array.IndexOf(languages, language)];
	}
}
