/*
 * Picks a Languages value from the system language and looks up texts in a key=text resource,
 * parsing the whole file on every call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts from Resources/Localisation/&lt;language&gt;, one "key=text" per line; a language with no
/// file uses English.
/// </summary>
public static class Localisation {

	public static Languages GetCurrentLanguage() {
		switch (Application.systemLanguage) {
			case SystemLanguage.Russian: return Languages.Russian;
			case SystemLanguage.Ukrainian: return Languages.Ukrainian;
			case SystemLanguage.Belarusian: return Languages.Belarus;
			default: return Languages.English;
		}
	}

	public static string GetString(string key) {
		TextAsset txt = (TextAsset)Resources.Load("Localisation/" + GetCurrentLanguage());
		if (txt == null)
			txt = (TextAsset)Resources.Load("Localisation/" + Languages.English);
		Dictionary<string, string> texts = new Dictionary<string, string>();
		foreach (string line in txt.text.Split('\n')) {
			// Lines with no '=', or with '=' first, are skipped; a later duplicate key wins.
			int separator = line.IndexOf('=');
			if (separator > 0)
				texts[line.Substring(0, separator)] = line.Substring(separator + 1).TrimEnd('\r');
		}
		// A key missing from the file throws KeyNotFoundException.
		return texts[key];
	}
}
