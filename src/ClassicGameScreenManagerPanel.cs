/*
 * Classic mode menu panel: its first open sets its pivot from CustomScreenManagerInit, returning
 * from pause sets the animation-type parameter to 1, and closing sets it to 1 toward gameplay and
 * 0 elsewhere. Opening the player names panel is refused so this menu stays beneath it, and back
 * always goes to the main menu.
 */
using UnityEngine;

public class ClassicGameScreenManagerPanel : MonoBehaviour, IScreenManagerPanel
{

    RectTransform rt;

    public Animator classicGamePlayAnim;
    public Animator classicGamePauseAnim;
    public Animator mainMenuAnim;
    public Animator playersNamesAnim;

    /// <summary>
    /// Static, so it is shared by every instance of this class and the pivot setup runs only on the
    /// first OnOpen.
    /// </summary>
    static bool inited = false;

    public void OnOpen(Animator prev, Animator me)
    {
        if (!inited)//如果是第一次进入，则初始化RectTransform
        {
            rt = gameObject.GetComponent<RectTransform>();
            //设置RectTransform的轴点
            rt.pivot = new Vector2(CustomScreenManagerInit.classicGamePivotX, CustomScreenManagerInit.classicGamePivotY);
            inited = true;
        }
        if (prev == classicGamePauseAnim)//如果是从暂停画面回来则从内往外走动画
        {
            me.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 1);//设置从内往外走动画
        }
    }

    public bool OnClose(Animator sender, Animator target)
    {
        if (target == playersNamesAnim)
        {
            return false;
        }
        else if (target == classicGamePlayAnim)
        {
            sender.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 1);//设置从外向内走动画
        }
        else
        {
            sender.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 0);//设置从内往外走动画
        }
        return true;
    }

    public bool OnBackClick(ScreenManager manager, Animator previous)
    {
        manager.OpenPanel(mainMenuAnim);
        return false;
    }
}
