// Stand-in for Unity's engine API: Application, PlayerPrefs, Handheld, SystemInfo and their enums.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WP8Player }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class Application
	{
		static List<string> levels = new List<string> { "" };
		public static string persistentDataPath { get; internal set; } = "";
		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get; private set; }
		/// <summary>
		/// The platform is always LinuxPlayer and the language always English here, whatever the
		/// machine; Unity reports the real ones.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		public static void LoadLevel(int index) { Engine.levelToLoad = index; }

		// Levels have no build list here: a name gets the next index the first time it is loaded.
		internal static void SetLevel(object level)
		{
			if (level is int i)
			{
				while (levels.Count <= i)
					levels.Add(levels.Count.ToString());
				level = levels[i];
			}
			if (!levels.Contains((string)level))
				levels.Add((string)level);
			loadedLevelName = (string)level;
			loadedLevel = levels.IndexOf(loadedLevelName);
		}

		internal static void Reset(string path)
		{
			persistentDataPath = path;
			levels = new List<string> { "" };
			loadedLevelName = "";
			loadedLevel = 0;
		}

		/// <summary>
		/// The address is only logged and nothing opens, unlike Unity, which hands it to the system
		/// browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void Quit() { StandIn.QuitRequested = true; }
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Store Data
		{
			get
			{
				if (store == null)
					store = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(File)) : new Store();
				return store;
			}
		}
		internal static void Reset() { store = null; }

		static T Get<T>(Dictionary<string, T> d, string key, T value) { return d.TryGetValue(key, out T v) ? v : value; }
		/// <summary>
		/// Each set writes the whole store to PlayerPrefs.json at once; Unity keeps changes in
		/// memory until Save or quit, and stores them in a platform location, not this file.
		/// </summary>
		static void Set<T>(Dictionary<string, T> d, string key, T value)
		{
			DeleteKey(key);
			d[key] = value;
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(Data.ints, key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(Data.floats, key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(Data.strings, key, defaultValue); }
		public static void SetInt(string key, int value) { Set(Data.ints, key, value); }
		public static void SetFloat(string key, float value) { Set(Data.floats, key, value); }
		public static void SetString(string key, string value) { Set(Data.strings, key, value); }
		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
		public static void DeleteKey(string key)
		{
			Data.ints.Remove(key);
			Data.floats.Remove(key);
			Data.strings.Remove(key);
		}
		public static void DeleteAll()
		{
			store = new Store();
			Save();
		}
		public static void Save()
		{
			if (Application.persistentDataPath != "")
				Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Data));
		}
	}

	public static class Handheld
	{
		/// <summary>
		/// Vibrate only logs, and the activity indicator calls do nothing; Unity drives the device.
		/// </summary>
		public static void Vibrate() { Debug.Log("Vibrate"); }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}
}
