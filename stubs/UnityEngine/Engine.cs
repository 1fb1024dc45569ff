// Stand-in for the Unity engine: the application, screen, log, saved preferences, resources,
// animators, audio and canvases.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public enum RuntimePlatform {
		Android
	}

	public static class Application {
		public static int targetFrameRate = -1;

		/// <summary>
		/// The stand-in is a phone.
		/// </summary>
		public static RuntimePlatform platform {
			get { return RuntimePlatform.Android; }
		}

		/// <summary>
		/// The machine's UI culture, e.g. "English (United States)" gives English.
		/// </summary>
		public static SystemLanguage systemLanguage {
			get {
				string name = CultureInfo.CurrentUICulture.EnglishName.Split(" (")[0];
				SystemLanguage lang;
				return Enum.TryParse(name, out lang) ? lang : SystemLanguage.Unknown;
			}
		}

		public static void OpenURL(string url) {
			Console.WriteLine("Opens " + url);
		}
	}

	public static class Screen {
		/// <summary>
		/// The screen is fixed at 1080 by 1920 in this stub, unlike Unity, which reports the
		/// device's actual screen.
		/// </summary>
		public static int width {
			get { return 1080; }
		}

		public static int height {
			get { return 1920; }
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// Kept in a file in the working folder, read at first use and written by Save.
	/// </summary>
	public static class PlayerPrefs {
		private const string FileName = "playerprefs.json";
		private static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
		private static Values values;

		private class Values {
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		private static Values Saved {
			get {
				if (values == null) {
					values = File.Exists(FileName) ? JsonSerializer.Deserialize<Values>(File.ReadAllText(FileName), json) : new Values();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return Saved.ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f) {
			float value;
			return Saved.floats.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			string value;
			return Saved.strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Saved.ints[key] = value;
		}

		public static void SetFloat(string key, float value) {
			Saved.floats[key] = value;
		}

		public static void SetString(string key, string value) {
			Saved.strings[key] = value;
		}

		public static bool HasKey(string key) {
			return Saved.ints.ContainsKey(key) || Saved.floats.ContainsKey(key) || Saved.strings.ContainsKey(key);
		}

		public static void DeleteAll() {
			values = new Values();
		}

		public static void Save() {
			File.WriteAllText(FileName, JsonSerializer.Serialize(Saved, json));
		}
	}

	public class TextAsset : Object {
		public TextAsset(string text) {
			this.text = text;
		}

		public string text { get; private set; }
	}

	public static class Resources {
		/// <summary>
		/// Reads Resources/path.* beside the program; null where there is none.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(dir)) {
				return null;
			}
			string[] files = Directory.GetFiles(dir, Path.GetFileName(path) + ".*");
			return files.Length == 0 ? null : new TextAsset(File.ReadAllText(files[0]));
		}
	}

	/// <summary>
	/// Keeps its parameters; ToString lists them, as the stand-in has no animation to show.
	/// </summary>
	public class Animator : Behaviour {
		private static readonly List<string> names = new List<string>();
		private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

		/// <summary>
		/// Ids here run 0, 1, 2 in order of first use, unlike Unity, which returns a hash of the
		/// name.
		/// </summary>
		public static int StringToHash(string name) {
			int id = names.IndexOf(name);
			if (id < 0) {
				names.Add(name);
				id = names.Count - 1;
			}
			return id;
		}

		public void SetInteger(int id, int value) {
			parameters[id] = value;
		}

		public int GetInteger(int id) {
			object value;
			return parameters.TryGetValue(id, out value) ? (int)value : 0;
		}

		public void SetBool(int id, bool value) {
			parameters[id] = value;
		}

		public bool GetBool(int id) {
			object value;
			return parameters.TryGetValue(id, out value) && (bool)value;
		}

		public override string ToString() {
			List<string> list = new List<string>();
			foreach (KeyValuePair<int, object> p in parameters) {
				list.Add(names[p.Key] + "=" + p.Value);
			}
			return string.Join(" ", list);
		}
	}

	/// <summary>
	/// The stand-in's speaker prints what it plays.
	/// </summary>
	public class AudioSource : Behaviour {
		public float volume = 1f;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Console.WriteLine("Sound: " + name + " plays at volume " + volume.ToString("0.##", CultureInfo.InvariantCulture));
		}

		public void Stop() {
			isPlaying = false;
			Console.WriteLine("Sound: " + name + " stops");
		}

		public void Pause() {
			isPlaying = false;
			Console.WriteLine("Sound: " + name + " pauses");
		}
	}

	public class Canvas : Behaviour {
		public float scaleFactor = 1f;
	}

	public class CanvasGroup : Behaviour {
		public bool interactable = true;
	}
}
