/*
 * Tap-on-speed game over panel: its first open sets its pivot from CustomScreenManagerInit. The
 * animation-type parameter becomes 1 when arriving from or closing toward gameplay, and 0 for
 * other close targets. Back always opens the main menu and reports the press as handled.
 */
using UnityEngine;

public class TapOnSpeedGameOverScreenManagerPanel : MonoBehaviour, IScreenManagerPanel
{
    RectTransform rt;

    public Animator tapOnSpeedGamePlayAnim;
    public Animator mainMenuAnim;

    /// <summary>
    /// Static, so pivot setup happens once for the class rather than once per instance.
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
        if (prev == tapOnSpeedGamePlayAnim)//如果是从游玩模式回来则从内往外走动画
        {
            me.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 1);//设置从内往外走动画
        }
    }

    public bool OnClose(Animator sender, Animator target)
    {
        if (target == tapOnSpeedGamePlayAnim)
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
