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

    string Lit()
    {
        return Opaque().FirstOrDefault(t => Get<Image>(t).color.r + Get<Image>(t).color.g + Get<Image>(t).color.b > 0f);
    }

    void TapLit(int count)
    {
        for (int i = 0; i < count; i++)
        {
            while (Lit() == null)
            {
                Run("wait 0.05");
            }
            Run("click " + Lit());
        }
    }

    [Fact]
    public void RestartFromPauseStartsAtTheDifficultysStep()
    {
        Run("click TapOnSpeedButton", "click PlayButton");
        TapLit(10);
        Run("click PauseButton", "click RestartButton", "wait 0.4");
        Assert.Empty(Opaque());
        Run("wait 0.1");
        Assert.Single(Opaque());
    }
}
