/*
 * Quit confirmation panel with no logic: every close proceeds and back is left to the screen
 * manager.
 */
using UnityEngine;

public class QuitConfirmScreenManagerPanel : MonoBehaviour, IScreenManagerPanel
{
    public bool OnClose(Animator sender, Animator target)
    {
        return true;
    }

    public void OnOpen(Animator prev, Animator me)
    {
    }

    public bool OnBackClick(ScreenManager manager, Animator previous)
    {
        return true;
    }
}
