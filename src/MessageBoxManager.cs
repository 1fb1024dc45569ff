/*
 * Shows a message box by opening its panel through the screen manager and setting the displayed
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxManager : MonoBehaviour {
	public ScreenManager sreenMaganer;
	public Animator messageBoxPanel;
	public Text messageBoxText;

	public void Show(string text) {
		sreenMaganer.OpenPanel (messageBoxPanel);
		messageBoxText.text = text;
	}
}
