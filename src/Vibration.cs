using UnityEngine;

public static class Vibration
{
    public static AndroidJavaClass unityPlayer = 
        new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    public static AndroidJavaObject currentActivity = 
        unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    public static AndroidJavaObject vibrator = 
        currentActivity.Call<AndroidJavaObject>("getSystemService", "vibrator");

    public static void Vibrate()
    {
        vibrator.Call("vibrate");
    }

    public static void Vibrate(long milliseconds)
    {
        vibrator.Call("vibrate", milliseconds);
    }

    public static void Vibrate(long[] pattern, int repeat)
    {
        vibrator.Call("vibrate", pattern, repeat);
    }

    public static bool HasVibrator()
    {
        return vibrator.Call<bool>("hasVibrator");
    }

    public static void Cancel()
    {
        vibrator.Call("cancel");
    }
}
