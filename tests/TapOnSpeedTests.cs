/*
 * Plays the tap-on-speed mode through scene commands by reading the image colours of the sixteen
 * Tap buttons: lit buttons and bombs are opaque, unlit ones are faint, and a bomb is opaque black.
 * TapLit waits in 0.05-second steps until a button is lit and then clicks it, collecting what each
 * click printed. This lets tests score a set number of taps without knowing the lighting timer.
 * The tests then check scores, game-over reasons, record places, the pause flow, sounds and ads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TapOnSpeedTests : SceneTest
{
    static readonly string[] taps = Enumerable.Range(1, 16).Select(i => "Tap" + i).ToArray();

    /// <summary>
    /// Lit buttons and bombs are opaque; unlit ones are faint.
    /// </summary>
    string[] Opaque()
    {
        return taps.Where(t => Get<Image>(t).color.a == 1f).ToArray();
    }

    bool IsBomb(string tap)
    {
        Color c = Get<Image>(tap).color;
        // Lit leaves out these all-black buttons, so a bomb is never clicked as a scoring tap.
        return c.a == 1f && c.r + c.g + c.b == 0f;
    }

    string Lit()
    {
        return Opaque().FirstOrDefault(t => !IsBomb(t));
    }

    string Unlit()
    {
        // First throws if no button is faint.
        return taps.First(t => Get<Image>(t).color.a < 1f);
    }

    string TapLit(int count)
    {
        string printed = string.Empty;
        for (int i = 0; i < count; i++)
        {
            // Lit is read again after the wait, so the click goes to whatever button is lit at
            // that moment.
            while (Lit() == null)
            {
                Run("wait 0.05");
            }
            printed += Run("click " + Lit());
        }
        return printed;
    }

    [Fact]
    public void TheSavedDifficultyIsOnAndTheChosenOneIsAppliedAndSavedOnPlay()
    {
        Options.GetInstance().tap_on_speed_difficulty = 3;
        Run("click TapOnSpeedButton");
        Assert.True(Get<Toggle>("Difficulty3").isOn);
        Assert.False(Get<Toggle>("Difficulty2").isOn);
        Run("click Difficulty0", "click PlayButton");
        Assert.Equal(0, TapOnSpeedGameplay.difficulty);
        Options.GetInstance().Load();
        Assert.Equal(0, Options.GetInstance().tap_on_speed_difficulty);
    }

    [Fact]
    public void ButtonsLightOnATimerALitTapScoresAndAnUnlitTapEndsTheGame()
    {
        // Nothing is lit after 0.4 seconds and exactly one button is lit after 0.5, so the first
        // light comes between those two times.
        Run("click TapOnSpeedButton", "click PlayButton", "wait 0.4");
        Assert.Empty(Opaque());
        Run("wait 0.1");
        Assert.Single(Opaque());
        TapLit(1);
        // One tap scores 3 and ranks first in an empty table, so the place indicator is full.
        Assert.Equal("3", TextOf("Score"));
        Assert.Equal("1", TextOf("RecordPlaceText"));
        Assert.Equal(1f, Get<Image>("RecordPlace").fillAmount, 3);
        Run("click " + Unlit());
        Assert.True(Shown("TapOnSpeedGameOver"));
        Assert.Equal("You tapped an unlit button", TextOf("ReasonText"));
    }

    [Fact]
    public void ABombTapAndAFullBoardEndTheGameWithTheirReasons()
    {
        Run("click TapOnSpeedButton", "click PlayButton");
        string bomb;
        // Scoring taps keep the game going until a bomb appears; when nothing is lit, the loop
        // waits instead.
        while ((bomb = taps.FirstOrDefault(IsBomb)) == null)
        {
            Run(Lit() != null ? "click " + Lit() : "wait 0.05");
        }
        Run("click " + bomb);
        Assert.Equal("You tapped a bomb", TextOf("ReasonText"));
        // Twenty seconds without a tap after the restart let the board fill up, which ends the
        // game with the no-place reason.
        Run("click RestartButton", "wait 20");
        Assert.Equal("No place left", TextOf("ReasonText"));
    }

    [Fact]
    public void EachTapScoresMoreAtAHigherDifficulty()
    {
        Run("click TapOnSpeedButton", "click Difficulty0", "click PlayButton");
        TapLit(3);
        // Three taps total 6 at difficulty 0 and 30 at difficulty 4.
        Assert.Equal("6", TextOf("Score"));
        Run("click PauseButton", "click MenuButton", "click Difficulty4", "click PlayButton");
        TapLit(3);
        Assert.Equal("30", TextOf("Score"));
    }

    [Fact]
    public void BackOrTheBackgroundPausesAndThePauseScreenResumesRestartsAndLeavesInBothModes()
    {
        Run("click TapOnSpeedButton", "click PlayButton", "back");
        Assert.True(Shown("TapOnSpeedPause"));
        // While paused, the board's CanvasGroup takes no input; a second back resumes the game.
        Assert.False(Get<CanvasGroup>("Board").interactable);
        Run("back");
        Assert.False(Shown("TapOnSpeedPause"));
        Assert.True(Get<CanvasGroup>("Board").interactable);
        TapLit(1);
        // Sending the app to the background and back leaves the game on the pause screen.
        Run("pause", "resume");
        Assert.True(Shown("TapOnSpeedPause"));
        Run("click RestartButton");
        Assert.False(Get<AudioSource>("Music").isPlaying);
        Assert.Equal("0", TextOf("Score"));
        // Options opened from the pause screen returns to pause when closed, not to the main menu.
        Run("click PauseButton", "click OptionsButton", "click CloseButton");
        Assert.True(Shown("TapOnSpeedPause"));
        Run("click MenuButton");
        Assert.True(Shown("TapOnSpeedMenu"));
        Assert.False(Shown("TapOnSpeedPlay"));

        // Classic mode repeats the same pause, back and menu behaviour.
        Run("back", "click ClassicButton", "click PlayButton", "pause");
        Assert.True(Shown("ClassicPause"));
        Run("click ResumeButton", "back");
        Assert.True(Shown("ClassicPause"));
        Run("click MenuButton");
        Assert.True(Shown("ClassicMenu"));
        Assert.False(Shown("ClassicPlay"));
    }

    [Fact]
    public void GameOverEntersATopFiveScoreAndCelebratesANewFirstPlace()
    {
        Run("click TapOnSpeedButton", "click PlayButton");
        TapLit(2);
        Run("click " + Unlit());
        // Two taps give 9 here and three taps give 18 in the next game.
        Assert.Equal("9", TextOf("FinalScore"));
        Assert.Equal("1", TextOf("TablePlaceText"));
        Assert.True(Get<Text>("InRecordTableText").enabled);
        Assert.False(Get<Text>("NewRecordText").enabled);
        // The second game's 18 beats the stored 9, so after a 1.1-second wait NewRecordText, the
        // Slapstick panel and the fanfare appear.
        Run("click RestartButton");
        TapLit(3);
        string printed = Run("click " + Unlit(), "wait 1.1");
        Assert.True(Get<Text>("NewRecordText").enabled);
        Assert.True(Shown("Slapstick"));
        Assert.Contains("Sound: Fanfare plays", printed);
        Records.GetInstance().LoadTap();
        // Both games' scores were saved in order, and the rest of the table is still zero.
        Assert.Equal(new[] { 18, 9, 0, 0, 0 }, Records.tap_table);
    }

    [Fact]
    public void BackFromAGameOverToTheMenuShowsAnAdUnlessAdsAreRemoved()
    {
        // No button is lit right after Play, so clicking Tap1 ends the game at once; back from
        // that game over prints the ad line.
        Run("click TapOnSpeedButton", "click PlayButton", "click Tap1");
        Assert.Contains("An ad is shown", Run("back"));
        // Ads_removed is static, so finally resets it to keep it from leaking into later tests.
        PurchaseManager.Ads_removed = true;
        try
        {
            Run("click TapOnSpeedButton", "click PlayButton", "click Tap1");
            Assert.DoesNotContain("An ad is shown", Run("back"));
        }
        finally
        {
            PurchaseManager.Ads_removed = false;
        }
    }

    [Fact]
    public void SoundsFollowTheOptionsTapsVibrateAndMusicStopsInPlay()
    {
        // The sounds level set in Options becomes the Pop volume, and the menu music stops once
        // play starts.
        Run("click OptionsButton", "set SoundsLevel 0.5", "click CloseButton", "click TapOnSpeedButton", "click PlayButton");
        AudioSource music = Get<AudioSource>("Music");
        Assert.False(music.isPlaying);
        string printed = TapLit(1);
        Assert.Contains("Sound: Pop plays at volume 0.5", printed);
        Assert.Contains("vibrator.vibrate(30)", printed);
        // Turning sounds and vibration off from the pause screen already applies to the very next
        // tap.
        Run("click PauseButton", "click OptionsButton", "click SoundsToggle", "click VibrationToggle", "click CloseButton", "click ResumeButton");
        printed = TapLit(1);
        Assert.DoesNotContain("Pop", printed);
        Assert.DoesNotContain("vibrate", printed);
        // Leaving play through a game over and the menu starts the music again.
        Run("click " + Unlit(), "click MenuButton");
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void RestartFromPauseStartsAtTheDifficultysStep()
    {
        Run("click TapOnSpeedButton", "click PlayButton");
        // After ten taps, a restart must reset the lighting timer, so the first light again comes
        // between 0.4 and 0.5 seconds as it does at the start.
        TapLit(10);
        Run("click PauseButton", "click RestartButton", "wait 0.4");
        Assert.Empty(Opaque());
        Run("wait 0.1");
        Assert.Single(Opaque());
    }
}
