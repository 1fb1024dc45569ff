/*
 * On Awake, fills the listed Text and StringsArray components from the current Localization,
 * matching each by its GameObject name. A missing key is logged and the existing content is kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationAdapter : MonoBehaviour {
	public const string NOT_LOCALIZE_TAG = "Not Localize";

	public Text[] texts;
	public StringsArray[] arrays;

	private void Awake () {
		// The first call creates the singleton and loads the language.
		Localization localization = Localization.GetInstance ();
		if (texts != null) {
			foreach (Text text in texts) {
				// The name is the GameObject name, so the object must be named exactly as the key.
				if (localization.Strings.ContainsKey(text.name)) {
					text.text = localization.Strings[text.name];
				}
				else {
					Debug.LogError("Text " + text.name + " is not in localization strings");
				}
			}
		}
		else {
			Debug.LogWarning("Localization adapter texts is null");
		}

		if (arrays != null) {
			foreach (StringsArray arr in arrays) {
				if (localization.Arrays.ContainsKey(arr.name)) {
					string[] arrFromStrings = localization.Arrays[arr.name];
					// The array is swapped only when the lengths match, so a translation with a
					// different count, including one shortened by dropped non-string elements,
					// keeps the original. The localization's array reference is assigned, not
					// copied.
					if (arrFromStrings.Length == arr.strings.Length) {
						arr.strings = arrFromStrings;
					}
					else {
						Debug.LogError("Arrays " + arr.name + " length is not equal");
					}
				}
				else {
					Debug.LogError("Array " + arr.name + " is not in localization strings arrays");
				}
			}
		}
		else {
			Debug.LogWarning("Localization adapter string arrays is null");
		}
	}
}
