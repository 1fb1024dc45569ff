/*
 * Other games panel whose Game1_More and Game2_More calls set boolean animator parameters on the
 * last opened panel's animator, which is held in a static field. These calls do nothing before the
 * first OnOpen, and closing and back are never blocked.
 */
using UnityEngine;

public class OtherGamesScreenManagerPanel : MonoBehaviour,IScreenManagerPanel

{

    int game1_more_id = Animator.StringToHash(GAME1_MORE_NAME);
    int game2_more_id = Animator.StringToHash(GAME2_MORE_NAME);
    const string GAME1_MORE_NAME = "Game1_More";
    const string GAME2_MORE_NAME = "Game2_More";
    static Animator anim;
    public bool OnClose(Animator sender, Animator target)
    {
        return true;
    }

    public void OnClosed(Animator me)
    {
    }

    public void OnOpen(Animator prev, Animator me)
    {
        anim = me;
    }

    public void Game1_More(bool value)
    {
        if(anim!=null)
            anim.SetBool(game1_more_id, value);
    }

    public void Game2_More(bool value)
    {
        if (anim != null)
            anim.SetBool(game2_more_id, value);
    }

    public bool OnBackClick(ScreenManager manager, Animator previous)
    {
        return true;
    }
}
