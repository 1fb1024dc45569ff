/*
 * Options panel that remembers which panel opened it, ignoring returns from its own message box.
 * On back it saves the options and reopens that panel, or asks the manager for its previous panel
 * if none was recorded. Closing toward the message box is refused so options stay beneath it.
 */
using UnityEngine;

public class OptionsScreenManagerPanel : MonoBehaviour, IScreenManagerPanel
{
    public Animator messageBoxPanel;

    public ScreenManager sreenManager;

    public OptionsAdapter optionsManager;

    private Animator prev;

    public bool OnClose(Animator sender, Animator target)
    {
        return target != messageBoxPanel;
    }

    public void OnOpen(Animator prev, Animator me)
    {
        if (prev != messageBoxPanel)
        {
            this.prev = prev;
        }
    }

    public bool OnBackClick(ScreenManager manager, Animator previous)
    {
        Close();
        return false;
    }
    public void Close()
    {
        optionsManager.Save();
        if (prev == null)
        {
            sreenManager.OpenPrevious();
        }
        else
        {
            sreenManager.CloseCurrent();
            sreenManager.OpenPanel(prev);
        }
    }
}
