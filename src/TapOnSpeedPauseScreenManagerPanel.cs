/*
 * Pause panel for tap-on-speed mode, opened over gameplay. It sets the animation-type parameter to
 * 1 when arriving from or closing toward the menu, and to 0 otherwise. Going to the menu also
 * deactivates the gameplay panel, while opening options is refused so this panel stays beneath it.
 * Back resumes the game and closes this panel.
 */
using UnityEngine;

public class TapOnSpeedPauseScreenManagerPanel : MonoBehaviour, IScreenManagerPanel
{
    public Animator menuAnim;
    public Animator optionsPanelAnim;
    public Animator gamePlayAnim;//游玩界面动画

    public GameObject gamePlayPanel;//游玩界面GameObject

    public ScreenManager screenManager;

    private IGameplay gameplay;


    private void Awake()
    {
        // May be null if the gameplay animator's object has no IGameplay component, which
        // OnBackClick checks before resuming.
        gameplay = gamePlayAnim.GetComponent<IGameplay>();
    }

    public void OnOpen(Animator prev, Animator me)
    {
        if (prev == menuAnim)
        {
            me.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 1);//设置从内往外走的动画
        }
        else
        {
            me.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 0);//设置从外往内的动画
        }
    }

    public bool OnClose(Animator sender, Animator target)
    {
        if (target == menuAnim)//如果是要打开菜单
        {
            sender.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 1);//设置走从外往内走的动画
            gamePlayPanel.SetActive(false);//关闭游玩界面以防止游戏继续游玩
        }
        else if(target==optionsPanelAnim)//如果它下面出现的是选项面板，则不关闭右该物体
        {
            return false;
        }
        else//如果是要打开游戏
        {
            sender.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 0);//设置走从内往外走的动画
        }
        return true;
    }

    public bool OnBackClick(ScreenManager manager, Animator previous)
    {
        if (gameplay != null)
        {
            gameplay.Resume();
        }
        manager.CloseCurrent();
        return false;
    }
}
