/*
 * Tap-on-speed gameplay panel that pauses its TapOnSpeedGameplay component and opens the pause
 * panel, either on a back press or when the application is paused. Closing toward the pause panel
 * is refused so gameplay stays underneath it; other targets close with parameter value 0.
 */
using UnityEngine;

public class TapOnSpeedPlayScreenManagerPanel : MonoBehaviour, IScreenManagerPanel
{
    public Animator tapOnSpeedPauseAnim;
    private TapOnSpeedGameplay gameplay;

    public ScreenManager manager;

    private void Awake()
    {
        gameplay = GetComponent<TapOnSpeedGameplay>();
    }

    public void OnOpen(Animator prev, Animator me)
    {
        //什么也不做
    }

    public bool OnClose(Animator sender, Animator target)
    {
        if (target == tapOnSpeedPauseAnim)//如果是要打开暂停界面
        {
            sender.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 1);//设置从外往内走的动画
            return false;
        }
        else
        {
            sender.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 0);//设置从内往外走的动画
            return true;
        }
    }

    public bool OnBackClick(ScreenManager manager, Animator previous)
    {
        if (gameplay != null)
        {
            gameplay.Pause();
        }
        manager.OpenPanel(tapOnSpeedPauseAnim);
        return false;
    }

    /// <summary>
    /// Unity calls this with true when the app is paused; false is ignored, so resuming is left to
    /// the pause panel.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            if (gameplay != null)
            {
                gameplay.Pause();
            }
            manager.OpenPanel(tapOnSpeedPauseAnim);
        }
    }
}
