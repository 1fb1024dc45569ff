/*
 * Tap-on-speed mode menu panel whose first open sets its pivot from CustomScreenManagerInit.
 * Returning from the pause panel sets the animation-type parameter to 1, and closing sets it to 1
 * when gameplay is next and 0 otherwise. Back goes to the main menu and marks the press as
 * handled.
 */
using UnityEngine;

public class TapOnSpeedScreenManagerPanel : MonoBehaviour, IScreenManagerPanel
{
    RectTransform rt;

    public Animator tapOnSpeedGamePlayAnim;
    public Animator tapOnSpeedPauseAnim;
    public Animator mainMenuAnim;

    /// <summary>
    /// Shared by all instances, so the pivot is set only on the class's first OnOpen.
    /// </summary>
    static bool inited = false;

    public void OnOpen(Animator prev, Animator me)
    {
        if (!inited)//如果是第一次进入，则初始化RectTransform
        {
            rt = gameObject.GetComponent<RectTransform>();
            //设置RectTransform的轴点
            rt.pivot = new Vector2(CustomScreenManagerInit.tapOnSpeedPivotX, CustomScreenManagerInit.tapOnSpeedPivotY);
            inited = true;
        }
        if (prev == tapOnSpeedPauseAnim)//如果是从暂停画面回来则从内往外走动画
        {
            me.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 1);//设置从内往外走动画
        }
    }

    public bool OnClose(Animator sender, Animator target)
    {
        if (target == tapOnSpeedGamePlayAnim)//如果是要打开游玩画面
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
