/*
 * Exposes setters that UI events can call to write toggle and slider values into the shared
 * Options. They change the values in memory only; nothing is stored until Save runs.
 */
using UnityEngine;

public class OptionsAdapter : MonoBehaviour
{
    private Options options;


    void Start()
    {
        options = Options.GetInstance();
    }


    public void MusicEnabled(bool value)
    {
        options.enable_music = value;
    }


    public void SFXEnabled(bool value)
    {
        options.enable_sfx = value;
    }


    public void VibrationEnabled(bool value)
    {
        options.enable_vibration = value;
    }


    public void MusicLevel(float value)
    {
        options.music_level = value;
    }


    public void SFXLevel(float value)
    {
        options.sfx_level = value;
    }


    public void Save()
    {
        options.Save();
    }
}
