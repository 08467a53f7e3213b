using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts in the current language, from the sheet "Localization - Localization": tab
/// separated, a header line "KEY", language codes..., then one line per key with its text in
/// each language. The chosen language is kept in PlayerPrefs "language"; without one, the
/// sheet's first language is used.
/// </summary>
public static class TORVOROLocalization
{
	/// <summary>The sheet's text, set by TORVORO before loadLocalization.</summary>
	public static string localizationText;

	/// <summary>Language codes of the sheet, in its column order.</summary>
	public static string[] languages = new string[0];

	public static string currentLanguage;

	private static Dictionary<string, string> texts = new Dictionary<string, string>();

	/// <summary>Reads the texts of the current language from the sheet.</summary>
	public static void loadLocalization() {
		texts = new Dictionary<string, string>();
		if(localizationText == null) {
			return;
		}
		string[] lines = localizationText.Replace("\r\n", "\n").Split('\n');
		string[] header = lines[0].Split('\t');
		languages = new string[header.Length - 1];
		Array.Copy(header, 1, languages, 0, languages.Length);

		currentLanguage = PlayerPrefs.GetString("language", TORVOROUtils.emptyString);
		int column = Array.IndexOf(languages, currentLanguage) + 1;
		if(column == 0) {
			column = 1;
			currentLanguage = languages.Length > 0 ? languages[0] : TORVOROUtils.emptyString;
		}

		for(int i = 1; i < lines.Length; i++) {
			string[] cells = lines[i].Split('\t');
			if(cells[0].Length == 0 || cells.Length <= column) {
				continue;
			}
			texts[cells[0]] = cells[column].Replace("\\n", "\n");
		}
	}

	/// <summary>Makes langID the current language and reloads the texts.</summary>
	public static void setLanguage(string langID) {
		PlayerPrefs.SetString("language", langID);
		PlayerPrefs.Save();
		loadLocalization();
	}

	/// <summary>The text for key, or the key itself when the sheet has none.</summary>
	public static string Get(string key) {
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
