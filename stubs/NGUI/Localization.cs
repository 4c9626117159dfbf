// Stand-in for NGUI's Localization (NGUI can't be had here): words from Resources/Localization.txt in the language kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Localization
{
	private const string PREF_LANGUAGE = "Language";

	private static List<string> languages;
	private static Dictionary<string, List<string>> words;

	public static string language
	{
		get {
			return PlayerPrefs.GetString(PREF_LANGUAGE, "English");
		}
		// Setting the language here only stores it in PlayerPrefs; NGUI's setter also reloads the
		// words and tells live labels to relocalize, so in this stub a label changes only when its
		// Localize.Start runs again.
		set {
			PlayerPrefs.SetString(PREF_LANGUAGE, value);
			PlayerPrefs.Save();
		}
	}

	public static string Get (string key)
	{
		if (words == null) {
			Load();
		}
		List<string> row;
		int column = languages.IndexOf(language) + 1;
		if (column == 0 || !words.TryGetValue(key, out row) || column >= row.Count || row[column] == "") {
			return key;
		}
		return row[column];
	}

	private static void Load ()
	{
		List<List<string>> rows = ReadCsv(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt"), Encoding.UTF8));
		languages = new List<string>();
		words = new Dictionary<string, List<string>>();
		for (int i = 1; i < rows[0].Count; i++) {
			languages.Add(rows[0][i].Trim());
		}
		for (int i = 1; i < rows.Count; i++) {
			string key = rows[i][0].Trim();
			if (key != "") {
				words[key] = rows[i];
			}
		}
	}

	private static List<List<string>> ReadCsv (string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++) {
			char c = text[i];
			if (quoted) {
				if (c != '"') {
					cell.Append(c);
				} else if (i + 1 < text.Length && text[i + 1] == '"') {
					cell.Append('"');
					i++;
				} else {
					quoted = false;
				}
			} else if (c == '"') {
				quoted = true;
			} else if (c == ',') {
				row.Add(cell.ToString());
				cell.Clear();
			} else if (c == '\n' || c == '\r') {
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') {
					i++;
				}
				row.Add(cell.ToString());
				cell.Clear();
				rows.Add(row);
				row = new List<string>();
			} else {
				cell.Append(c);
			}
		}
		if (cell.Length > 0 || row.Count > 0) {
			row.Add(cell.ToString());
			rows.Add(row);
		}
		return rows;
	}
}
