using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens one panel Animator at a time. The panel being left decides through OnClose whether it
/// closes or stays open beneath the new one; CloseCurrent brings back the panel left beneath.
/// </summary>
public class ScreenManager : MonoBehaviour
{
    const string OpenTransitionName = "Open";

    public Animator initiallyOpen;

    int openParameterId = Animator.StringToHash(OpenTransitionName);
    Animator open;
    Animator previous;
    List<Animator> openBeneath = new List<Animator>();

    void Start()
    {
        IScreenManagerInit init = GetComponent<IScreenManagerInit>();
        if (init != null)
        {
            init.Init();
        }
        if (initiallyOpen != null)
        {
            OpenPanel(initiallyOpen);
        }
    }

    void Update()
    {
        if (open != null && Input.GetKeyDown(KeyCode.Escape))
        {
            IScreenManagerPanel panel = open.GetComponent<IScreenManagerPanel>();
            if (panel == null || panel.OnBackClick(this, previous))
            {
                OpenPrevious();
            }
        }
    }

    public void OpenPanel(Animator anim)
    {
        if (anim == open)
        {
            return;
        }

        anim.gameObject.SetActive(true);
        // After CloseCurrent has left no panel open, the one it closed counts as shown before.
        Animator prev = open != null ? open : previous;

        if (open != null)
        {
            IScreenManagerPanel panel = open.GetComponent<IScreenManagerPanel>();
            if (panel == null || panel.OnClose(open, anim))
            {
                Close(open);
            }
            else
            {
                openBeneath.Add(open);
            }
        }

        openBeneath.Remove(anim);
        previous = prev;
        open = anim;
        open.SetBool(openParameterId, true);

        IScreenManagerPanel opened = anim.GetComponent<IScreenManagerPanel>();
        if (opened != null)
        {
            opened.OnOpen(prev, anim);
        }
    }

    public void CloseCurrent()
    {
        if (open == null)
        {
            return;
        }

        Close(open);
        previous = open;
        open = null;

        // A panel left beneath that has since been closed by other means is skipped.
        while (open == null && openBeneath.Count > 0)
        {
            Animator beneath = openBeneath[openBeneath.Count - 1];
            openBeneath.RemoveAt(openBeneath.Count - 1);
            if (beneath.gameObject.activeSelf)
            {
                open = beneath;
            }
        }
    }

    public void OpenPrevious()
    {
        if (previous != null)
        {
            OpenPanel(previous);
        }
    }

    void Close(Animator anim)
    {
        anim.SetBool(openParameterId, false);
        anim.gameObject.SetActive(false);
    }
}
