// Stand-in for Unity's Application and PlayerPrefs (Unity can't be had here): the device's side of the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel {
			get { return Engine.loadedScene; }
		}

		public static string persistentDataPath {
			get { return Engine.DataPath; }
		}

		public static bool isEditor {
			// Always false, even though Unity returns true when running inside the editor.
			get { return false; }
		}

		public static SystemLanguage systemLanguage {
			get {
				// Only nine languages are mapped, and any other culture gives English, unlike
				// Unity's much longer list.
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
				case "ru":
					return SystemLanguage.Russian;
				case "es":
					return SystemLanguage.Spanish;
				case "de":
					return SystemLanguage.German;
				case "fr":
					return SystemLanguage.French;
				case "pt":
					return SystemLanguage.Portuguese;
				case "pl":
					return SystemLanguage.Polish;
				case "ko":
					return SystemLanguage.Korean;
				case "ja":
					return SystemLanguage.Japanese;
				case "lt":
					return SystemLanguage.Lithuanian;
				default:
					return SystemLanguage.English;
				}
			}
		}

		public static void LoadLevel (int index)
		{
			Engine.LoadLater (index);
		}

		public static void LoadLevelAsync (int index)
		{
			Engine.LoadLater (index);
		}

		public static void OpenURL (string url)
		{
			Engine.Print ("url", url);
		}

		public static void Quit ()
		{
			Engine.Print ("quit", "the application quits");
			Engine.QuitRequested = true;
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, string> values;

		private static string FilePath {
			get { return Path.Combine (Engine.DataPath, "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string> ();
					if (File.Exists (FilePath)) {
						foreach (string line in File.ReadAllLines (FilePath)) {
							int tab = line.IndexOf ('\t');
							if (tab > 0) {
								values [line.Substring (0, tab)] = line.Substring (tab + 1);
							}
						}
					}
				}
				return values;
			}
		}

		internal static void Forget ()
		{
			values = null;
		}

		private static string Get (string key)
		{
			string value;
			return Values.TryGetValue (key, out value) ? value : null;
		}

		private static void Set (string key, string value)
		{
			// Newlines become spaces and every set rewrites PlayerPrefs.txt at once, whereas Unity
			// keeps values as given and writes them on Save or quit.
			Values [key] = value.Replace ('\n', ' ');
			Save ();
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			int result;
			return int.TryParse (Get (key), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Set (key, value.ToString (CultureInfo.InvariantCulture));
		}

		public static float GetFloat (string key, float defaultValue = 0f)
		{
			float result;
			return float.TryParse (Get (key), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
		}

		public static void SetFloat (string key, float value)
		{
			Set (key, value.ToString ("R", CultureInfo.InvariantCulture));
		}

		public static string GetString (string key, string defaultValue = "")
		{
			return Get (key) ?? defaultValue;
		}

		public static void SetString (string key, string value)
		{
			Set (key, value);
		}

		public static void Save ()
		{
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, string> pair in Values) {
				lines.Add (pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines (FilePath, lines);
		}
	}
}
