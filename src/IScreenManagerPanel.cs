using UnityEngine;
//屏幕动画面板接口
public interface IScreenManagerPanel
{
    //屏幕动画执行完成后被调用
    void OnOpen(Animator prev, Animator me);
    //屏幕动画面板被推出前被调用
    //返回值true表示继续执行推出操作，返回值false表示取消执行推出操作
    bool OnClose(Animator sender, Animator target);
    //当用户欲退出监听回退指令时被调用
    //返回值true表示继续执行退出屏幕动画系统，返回值false表示继续屏幕动画系统
    bool OnBackClick(ScreenManager manager, Animator previous);
}
