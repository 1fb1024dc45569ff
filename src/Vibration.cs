/*
 * Wraps the Android vibrator service through Java calls that are looked up once, when the class is
 * first used. If any lookup yields null, the millisecond, pattern and cancel calls do nothing and
 * HasVibrator returns false. The no-argument Vibrate uses Unity's Handheld instead.
 */
using UnityEngine;

public static class Vibration
{
    // The Android bridge exists only on an Android device; elsewhere these stay null.
    public static AndroidJavaClass unityPlayer = Application.platform == RuntimePlatform.Android ?
        new AndroidJavaClass("com.unity3d.player.UnityPlayer") : null;
    public static AndroidJavaObject currentActivity = 
        unityPlayer?.GetStatic<AndroidJavaObject>("currentActivity");
    public static AndroidJavaObject vibrator = 
        currentActivity?.Call<AndroidJavaObject>("getSystemService", "vibrator");

    public static void Vibrate()
    {
        Handheld.Vibrate();
    }

    public static void Vibrate(long milliseconds)
    {
        vibrator?.Call("vibrate", milliseconds);
    }

    public static void Vibrate(long[] pattern, int repeat)
    {
        vibrator?.Call("vibrate", pattern, repeat);
    }

    public static bool HasVibrator()
    {
        return vibrator != null && vibrator.Call<bool>("hasVibrator");
    }

    public static void Cancel()
    {
        vibrator?.Call("cancel");
    }
}
