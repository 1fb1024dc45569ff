/*
 * Holds an editable string list that LocalizationAdapter finds by GameObject name; an object can
 * have at most one.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class StringsArray : MonoBehaviour {
	public string[] strings;
}
