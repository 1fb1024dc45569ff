/*
 * Drives the example scene through SceneTest's command runner and checks which panels are shown
 * after clicks and back presses. Each test starts from a fresh scene and cleared saved settings
 * built by the base class, so the tests do not depend on one another. Within a test, commands run
 * in the order given, and each panel is checked by name through Shown.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ScreenManagerTests : SceneTest
{
    [Fact]
    public void StartOpensTheMainMenuWithItsLabelsMusicAndFrameTime()
    {
        string printed = Run("screen");
        Assert.True(Get<Animator>("MainMenu").GetBool(Animator.StringToHash("Open")));
        Assert.Equal("Tap on speed", TextOf("TapOnSpeedButton"));
        Assert.True(Get<AudioSource>("Music").isPlaying);
        Assert.Contains("Sound: Music plays at volume 1", printed);
        Assert.Matches(new Regex(@"\d+\.\d ms \(\d+ fps\)"), printed);
    }

    [Fact]
    public void MenuButtonsOpenTheirScreensBackReturnsAndBackOnTheMenuAsksToQuit()
    {
        // Each row pairs a main-menu button with the panel it opens; the loop checks that opening
        // a panel hides MainMenu and that back brings MainMenu back.
        string[,] screens =
        {
            { "ClassicButton", "ClassicMenu" }, { "TapOnSpeedButton", "TapOnSpeedMenu" }, { "OptionsButton", "Options" },
            { "RecordsButton", "Records" }, { "OtherGamesButton", "OtherGames" }, { "AboutButton", "About" }
        };
        for (int i = 0; i < screens.GetLength(0); i++)
        {
            Run("click " + screens[i, 0]);
            Assert.True(Shown(screens[i, 1]));
            Assert.False(Shown("MainMenu"));
            Run("back");
            Assert.True(Shown("MainMenu"));
            Assert.False(Shown(screens[i, 1]));
        }
        // Back from a panel opened inside ClassicMenu returns to ClassicMenu rather than the main
        // menu, so back goes up one level at a time.
        Run("click ClassicButton", "click NamesButton", "back");
        Assert.True(Shown("ClassicMenu"));
        Run("back", "click AboutButton", "click CloseButton");
        Assert.True(Shown("MainMenu"));

        // On the main menu, back opens QuitConfirm over the menu instead of replacing it, which is
        // why both are shown.
        Run("back");
        Assert.True(Shown("QuitConfirm"));
        Assert.True(Shown("MainMenu"));
        Run("click NoButton");
        Assert.False(Shown("QuitConfirm"));
        Run("back", "click YesButton");
        Assert.True(scene.quit);
    }

    [Fact]
    public void APanelKeptBeneathComesBackOnCloseCurrent()
    {
        Run("click TapOnSpeedButton", "click PlayButton", "click PauseButton");
        Assert.True(Shown("TapOnSpeedPause"));
        Assert.True(Shown("TapOnSpeedPlay"));
        // Resume hides the pause panel while play stays open; the following back brings the pause
        // panel back on top.
        Run("click ResumeButton");
        Assert.False(Shown("TapOnSpeedPause"));
        Run("back");
        Assert.True(Shown("TapOnSpeedPause"));
    }

    [Fact]
    public void TheMessageBoxOpensOverTheScreenAndBackWithoutAPanelClassReturns()
    {
        Run("click OptionsButton");
        // Show is called directly because no clicked button opens the message box; back then
        // closes only the box, and Options' CloseButton still returns to the menu.
        scene.canvas.GetComponent<MessageBoxManager>().Show("Saved");
        Assert.Equal("Saved", TextOf("MessageText"));
        Assert.True(Shown("Options"));
        Run("back");
        Assert.False(Shown("MessageBox"));
        Run("click CloseButton");
        Assert.True(Shown("MainMenu"));
    }
}
