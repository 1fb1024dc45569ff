/*
 * Lazily created singleton that loads a language JSON text asset from Resources and parses its
 * "title", "strings" and "arrays" sections into dictionaries. Load tries the requested language
 * first, then English, and returns true only if the requested language itself loaded. A successful
 * parse replaces the dictionaries; the old strings dictionary is cleared first, so anyone holding
 * the old Strings reference sees it empty, while an old Arrays reference keeps its content.
 */
using UnityEngine;
using System.Collections.Generic;


public class Localization {
	private Dictionary<string, string> strings = new Dictionary<string, string> ();

	private string title;

	public Dictionary<string, string> Strings {
		get {
			return strings;
		}
	}

	public string Title {
		get {
			return title;
		}
	}

	/// <summary>
	/// Starts as English before any load; if every load fails it keeps its earlier value.
	/// </summary>
	private SystemLanguage currectLanguage = Localization.defaultLanguage;
	
	public SystemLanguage CurrectLanguage {
		get {
			return currectLanguage;
		}
	}

	private Dictionary<string, string[]> arrays = new Dictionary<string, string[]>();
	
	public Dictionary<string, string[]> Arrays {
		get {
			return arrays;
		}
		set {
			arrays = value;
		}
	}

	public const SystemLanguage defaultLanguage = SystemLanguage.English;
	private const string filePath = "Languages/";

	/// <summary>
	/// The constructor loads the system language at once, so the first GetInstance call also does
	/// the file read and parse.
	/// </summary>
	private Localization() {
		instance = this;
		Load ();
	}

	private static Localization instance = null;
	
	public static Localization GetInstance() {
		if (instance == null) {
			instance = new Localization();
		}

		return instance;
	}

	public bool Load() {
		return Load (Application.systemLanguage);
	}

	/// <summary>
	/// Example: system language French with no french asset logs a warning, loads English, sets
	/// CurrectLanguage to English and returns false. If English is missing too, nothing changes.
	/// </summary>
	public bool Load(SystemLanguage lang) {
		if (LoadLocalization (lang)) {
			currectLanguage = lang;
			return true;
		} else {
			if (lang != Localization.defaultLanguage) {
				if (LoadLocalization(Localization.defaultLanguage)) {
					currectLanguage = Localization.defaultLanguage;
				}

				// Returns false even when the English fallback loaded, so callers can tell that
				// the requested language was not available.
				return false;
			} else {
				return false;
			}
		}
	}

	private bool LoadLocalization(SystemLanguage lang) {
		TextAsset ta = LoadTextAsset (lang);
		if (ta == null) {
			Debug.LogWarning (lang.ToString ().ToLower () + ".txt file not found");
			return false;
		}
		
		return JsonDecodeLocalization (ta.text);
	}

	private TextAsset LoadTextAsset(SystemLanguage lang) {
		// Path is the lowercased enum name, e.g. SystemLanguage.English gives "Languages/english";
		// a missing asset comes back as null.
		return (TextAsset)Resources.Load (filePath + lang.ToString ().ToLower (), typeof(TextAsset));
	}
	
	/// <summary>
	/// Parses into locals and writes the fields only at the end, so any false return leaves the
	/// current data untouched. Keys are handled in document order, so error messages show "unknown"
	/// until "title" has been read.
	/// </summary>
	private bool JsonDecodeLocalization(string str) {
		string localeTitle = "unknown";
		Dictionary<string, string> localeStrings = new Dictionary<string, string> ();
		Dictionary<string, string[]> localeArrays = new Dictionary<string, string[]> ();
		
		JSONObject json = new JSONObject (str);
		// A top-level value that is not an object returns false without touching state.
		if (json.type == JSONObject.Type.OBJECT) {
			int jsonSize = json.list.Count;
			for (int i = 0; i < jsonSize; i++) {
				string key = json.keys [i];
				JSONObject obj = json.list [i];

				// Any top-level key besides these three aborts the whole parse.
				switch (key) {
				case "title":
					if (obj.type == JSONObject.Type.STRING) {
						localeTitle = obj.str;
					}
					else {
						return false;
					}
					break;
				case "strings":
					if (obj.type == JSONObject.Type.OBJECT) {
						int count = obj.list.Count;
						for (int j = 0; j < count; j++) {
							string stringKey = obj.keys[j];
							JSONObject value = obj.list[j];
							// A duplicate or non-string entry is logged and skipped, and the first
							// value wins; it does not fail the parse.
							if (value.IsString) {
								if (localeStrings.ContainsKey(stringKey)) {
									Debug.LogError("Language '" + localeTitle + "' already has string with key '" + stringKey + "'");
								}
								else {
									localeStrings.Add (stringKey, value.str);
								}

								continue;
							}
							else {
								Debug.LogError("Language '" + localeTitle + "' unexpected format for string with key '" + stringKey + "'");
								continue;
							}
						}
					}
					else {
						Debug.LogError("Language '" + localeTitle + "' unexpected format for strings object");
						return false;
					}
					break;
				case "arrays":
					if (obj.type == JSONObject.Type.OBJECT) {
						int count = obj.list.Count;
						for (int j = 0; j < count; j++) {
							string arrayKey = obj.keys[j];
							JSONObject value = obj.list[j];
							if (value.IsArray) {
								if (localeArrays.ContainsKey(arrayKey)) {
									Debug.LogError("Language '" + localeTitle + "' already has array with key '" + arrayKey + "'");
								}
								else {
									// Non-string elements are dropped, so ["a", 1, "b"] is stored
									// as ["a", "b"], which is shorter than the JSON array.
									int arrSize = value.list.Count;
									List<string> arr = new List<string>();
									for (int k = 0; k < arrSize; k++) {
										JSONObject val = value.list[k];
										if (val.IsString) {
											arr.Add(val.str);
										}
										else {
											Debug.LogError("Language '" + localeTitle + "' unexpected format for array '" + arrayKey + "' with index " + k);
										}
									}
									localeArrays.Add(arrayKey, arr.ToArray());
								}
								continue;
							}
							else {
								Debug.LogError("Language '" + localeTitle + "' unexpected format for array with key '" + arrayKey + "'");
								continue;
							}
						}
					}
					else {
						Debug.LogError("Language '" + localeTitle + "' unexpected format for arrays object");
						return false;
					}
					break;
				default:
					Debug.LogError("Language '" + localeTitle + "' unexpected object format: " + key);
					return false;
				}
			}
			
			// Commit point, reached only when every top-level key parsed.
			title = localeTitle;

			strings.Clear();
			strings = localeStrings;

			arrays = localeArrays;
			
			return true;
		}
		
		return false;
	}
}
