/*
 * Keeps the tap-on-speed difficulty in step between a toggle group, the static
 * TapOnSpeedGameplay.difficulty and the saved Options. Start shows the saved level and copies it
 * into the static field, SetDifficulty changes only the static field, and Save writes it to
 * Options.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ToggleGroup))]
public class TapOnSpeedDifficultySelect : MonoBehaviour
{
    public Toggle[] toggles;

    private Options options;

    private void Start()
    {
        options = Options.GetInstance();

        GetComponent<ToggleGroup>().SetAllTogglesOff();

        // A saved level with no matching toggle leaves every toggle off but is still copied into
        // the game.
        if (toggles.Length > options.tap_on_speed_difficulty)
        {
            toggles[options.tap_on_speed_difficulty].isOn = true;
        }

        TapOnSpeedGameplay.difficulty = options.tap_on_speed_difficulty;
    }

    public void SetDifficulty(int value)
    {
        TapOnSpeedGameplay.difficulty = value;
    }

    public void Save()
    {
        options.tap_on_speed_difficulty = TapOnSpeedGameplay.difficulty;
        options.SaveTapOnSpeed();
    }
}
