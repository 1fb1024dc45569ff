/*
 * Main menu panel that sets the shared animation-type parameter from the neighbouring panel. On
 * open it uses 1 after options or records, 2 after other games or about, and 0 otherwise. On close
 * it uses 0 toward either mode menu, 2 toward other games or about, and 1 for any other target.
 * Before handing off to a mode menu it moves its own pivot to that mode's point; both pivots are
 * read once from CustomScreenManagerInit. Returning from either game-over screen restarts music
 * and tries an ad, and back opens the quit confirmation.
 */
using UnityEngine;

public class MainMenuScreenManagerPanel : MonoBehaviour, IScreenManagerPanel
{
    RectTransform rt;

    public Animator classicGameMenuAnim;//经典模式菜单动画
    public Animator tapOnSpeedMenuAnim;//轻触跟随模式菜单动画

    public Animator otherGamesPanelAnim;
    public Animator aboutPanelAnim;
    public Animator optionsPanelAnim;
    public Animator recordsPanelAnim;
    public Animator quitConfirmAnim;//退出确认动画

    Vector2 tapOnSpeedPivot;
    Vector2 classicGamePivot;

    public AudioManager audioManager;

    public Animator tabOnSpeedGameOverAnim;
    public Animator classicGameOverAnim;

    /// <summary>
    /// Static flag, so only the first OnOpen of any instance does setup, and rt and the cached
    /// pivots are assigned only then; OnClose relies on OnOpen having run first.
    /// </summary>
    static bool inited = false;

    public void OnOpen(Animator prev, Animator me)
    {
        if (!inited)//如果是第一次进入，则初始化RectTransform
        {
            rt = gameObject.GetComponent<RectTransform>();
            //设置RectTransform的轴点
            tapOnSpeedPivot = new Vector2(CustomScreenManagerInit.tapOnSpeedPivotX, CustomScreenManagerInit.tapOnSpeedPivotY);
            classicGamePivot = new Vector2(CustomScreenManagerInit.classicGamePivotX, CustomScreenManagerInit.classicGamePivotY);
            inited = true;
        }
        if (prev == optionsPanelAnim || prev == recordsPanelAnim)
        {
            me.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 1);//设置从内往外走的动画
        }
        else if (prev == otherGamesPanelAnim || prev == aboutPanelAnim)
        {
            me.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 2);//设置从上往下走的动画
        }
        else
        {
            me.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 0);//设置从外往内的动画
        }

        if (prev == tabOnSpeedGameOverAnim || prev == classicGameOverAnim)
        {
            //如果是是从结束界面退出到此，则开启背景音乐
            audioManager.PlayMusic();
            AdsManager.TryToShowAd();
        }
    }

    public bool OnClose(Animator sender, Animator target)
    {
        if (target == quitConfirmAnim)//如果是要打开退出确认界面
        {
            // Returning false keeps the main menu open underneath the quit confirmation.
            return false;
        }
        else if (target == classicGameMenuAnim)//如果是要打开经典模式的菜单
        {
            rt.pivot = classicGamePivot;//设置经典模式菜单的轴点
            sender.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 0);//设置走从外往内走的动画
        }
        else if (target == tapOnSpeedMenuAnim)//如果是要打开轻触跟随模式的菜单
        {
            rt.pivot = tapOnSpeedPivot;//设置轻触跟随模式的轴点
            sender.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 0);//设置走从外往内走的动画
        }
        else if (target == otherGamesPanelAnim || target == aboutPanelAnim)//如果是要打开关于面板或者另一个游戏面板
        {
            sender.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 2);//设置走从上往下走的动画
        }
        else//如果是要打开选项设置或者记录面板
        {
            sender.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 1);//设置走从内往外走的动画
        }
        return true;
    }

    public bool OnBackClick(ScreenManager manager, Animator previous)
    {
        manager.OpenPanel(quitConfirmAnim);
        // False tells the screen manager the back press is handled here.
        return false;
    }
}
