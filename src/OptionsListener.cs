/*
 * Copies the stored settings into the options screen's toggles and sliders at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsListener : MonoBehaviour
{
    public Toggle musicToggle;
    public Toggle sfxToggle;
    public Toggle vibrationToggle;
    public Slider musicSlider;
    public Slider sfxSlider;
    private Options options;


    void Start()
    {
        options = Options.GetInstance();

        // Assigning isOn and value fires each control's change event when the value differs, so
        // any handlers wired to these controls also run.
        musicToggle.isOn = options.enable_music;
        sfxToggle.isOn = options.enable_sfx;
        vibrationToggle.isOn = options.enable_vibration;
        musicSlider.value = options.music_level;
        sfxSlider.value = options.sfx_level;
    }
}
