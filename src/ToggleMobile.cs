/*
 * Enables or disables an optional image and text to match the bool given to ValueChanged, such as
 * a Toggle's new value; a null reference is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleMobile : MonoBehaviour {
	public Image image;
	public Text text;

	private Toggle toggle;

	public void Awake () {
		toggle = GetComponent<Toggle> ();
	}

	public void ValueChanged(bool value) {
		if (image != null) {
			image.enabled = value;
		}

		if (text != null) {
			text.enabled = value;
		}
	}
}
