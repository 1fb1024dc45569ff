using Xunit;

public class ScreenManagerTests : SceneTest
{
    [Fact]
    public void BackReturnsAndAPanelKeptBeneathComesBackOnCloseCurrent()
    {
        Run("click AboutButton");
        Assert.True(Shown("About"));
        Assert.False(Shown("MainMenu"));
        Run("back");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("About"));

        Run("click TapOnSpeedButton", "click PlayButton", "click PauseButton");
        Assert.True(Shown("TapOnSpeedPause"));
        Assert.True(Shown("TapOnSpeedPlay"));
        Run("click ResumeButton");
        Assert.False(Shown("TapOnSpeedPause"));
        Run("back");
        Assert.True(Shown("TapOnSpeedPause"));
    }
}
