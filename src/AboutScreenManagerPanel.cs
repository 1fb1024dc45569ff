/*
 * Screen-manager panel hooks that let the about screen open, close and go back with no extra
 * handling.
 */
using UnityEngine;

public class AboutScreenManagerPanel : MonoBehaviour, IScreenManagerPanel {
	public bool OnClose(Animator sender, Animator target)
	{
		return true;
	}

	public void OnOpen(Animator prev, Animator me)
	{

	}
	
	public bool OnBackClick(ScreenManager manager, Animator previous) {
		return true;
	}
}
