// Stand-in for the Unity engine, which cannot run here: the application, the phone's spinner, time,
// random numbers and PlayerPrefs, kept in a plain file that the PLAYERPREFS environment variable
// names (PlayerPrefs.txt in the working folder when it is unset).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; }

		/// <summary>The scene of that build index takes over at the end of this frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		public static void Quit()
		{
			Engine.Log("quit");
			Engine.quit = true;
		}

		/// <summary>Only says the address: there is no browser here.</summary>
		public static void OpenURL(string url) { Engine.Log("url " + url); }
	}

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Handheld
	{
		/// <summary>The style only shapes the spinner, which is a printed line here.</summary>
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }

		public static void StartActivityIndicator() { Engine.Log("spinner"); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Random
	{
		static readonly System.Random numbers = new System.Random();

		public static int Range(int min, int max) { return numbers.Next(min, max); }
	}

	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get {
				if (prefs != null) return prefs;
				path = System.Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
				prefs = new Dictionary<string, string>();
				if (File.Exists(path)) {
					foreach (string line in File.ReadAllLines(path)) {
						int i = line.IndexOf('=');
						if (i > 0) prefs[line.Substring(0, i)] = line.Substring(i + 1);
					}
				}
				return prefs;
			}
		}

		internal static void Reload() { prefs = null; }

		public static string GetString(string key) { return Prefs.GetValueOrDefault(key, ""); }

		public static void SetString(string key, string value) { Prefs[key] = value; }

		public static int GetInt(string key)
		{
			int value;
			int.TryParse(GetString(key), out value);
			return value;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (var pref in Prefs) lines.Add(pref.Key + "=" + pref.Value);
			File.WriteAllLines(path, lines);
		}
	}
}
