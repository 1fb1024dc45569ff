using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class ClassicTests : SceneTest
{
    static readonly string[] colours = { "Green", "Yellow", "Blue", "Red" };
    readonly HashSet<string> held = new HashSet<string>();
    string last;

    /// <summary>
    /// The asked colour's column is lit, but for a button just let go of; others light only held buttons.
    /// </summary>
    string Asked()
    {
        // First throws when no column has three opaque rows, so the test fails here instead of
        // pressing some other button.
        return colours.First(c => Enumerable.Range(1, 4).Count(row => Get<Image>(c + row).color.a == 1f) >= 3);
    }

    string Wrong()
    {
        // Row 1 of any colour but the asked one. Pressing it is a wrong-colour move.
        return colours.First(c => c != Asked()) + "1";
    }

    string Press()
    {
        // First throws once all four rows of the asked colour are in the held set.
        string button = Enumerable.Range(1, 4).Select(row => Asked() + row).First(b => !held.Contains(b));
        Run("down " + button);
        held.Add(button);
        return button;
    }

    void Release(string button)
    {
        Run("up " + button);
        held.Remove(button);
    }

    /// <summary>
    /// One player with two touches: after each press the button before it is to be let go.
    /// </summary>
    void Moves(int count)
    {
        for (int i = 0; i < count; i++)
        {
            string pressed = Press();
            // The first press has nothing to let go of. last is a field, so a later call goes on
            // from the button held at the end of the previous one.
            if (last != null)
            {
                Release(last);
            }
            last = pressed;
        }
    }

    void Play(params string[] settings)
    {
        Run("click ClassicButton");
        Run(settings.Select(s => "click " + s).ToArray());
        Run("click PlayButton");
    }

    [Fact]
    public void PlayersLimitTouchesAndTheChoiceIsRestoredAndSaved()
    {
        // Two saved players with four touches, which is the most that two players allow.
        Options.GetInstance().classic_game_players = 2;
        Options.GetInstance().classic_game_touch = 4;
        Run("click ClassicButton");
        Assert.True(Get<Toggle>("Players2").isOn);
        Assert.True(Get<Toggle>("Touches4").isOn);
        Assert.False(Get<Toggle>("Touches5").IsInteractable());
        // Choosing three players pulls the chosen touch count down to 3 and disables 4.
        Run("click Players3");
        Assert.True(Get<Toggle>("Touches3").isOn);
        Assert.False(Get<Toggle>("Touches4").IsInteractable());
        Run("click PlayButton");
        Options.GetInstance().Load();
        Assert.Equal(3, Options.GetInstance().classic_game_players);
        Assert.Equal(3, Options.GetInstance().classic_game_touch);
    }

    [Fact]
    public void TwoPlayersCapFiveTouchesAtFourAndOutOfRangeSavedValuesFallBack()
    {
        // Zero players and one touch are out of range, so the menu falls back to one player and
        // two touches.
        Options.GetInstance().classic_game_players = 0;
        Options.GetInstance().classic_game_touch = 1;
        Run("click ClassicButton");
        Assert.True(Get<Toggle>("Players1").isOn);
        Assert.True(Get<Toggle>("Touches2").isOn);
        Run("click Touches5", "click Players2");
        Assert.True(Get<Toggle>("Touches4").isOn);
        Assert.Equal(4, ClassicGameGameplay.maxTouches);
    }

    [Fact]
    public void SavedNamesAreShownAndOnOkRecasedTrimmedDefaultedAndSaved()
    {
        Options.GetInstance().players_names[0] = "Ann";
        Run("click ClassicButton", "click NamesButton");
        Assert.Equal("Ann", Get<InputField>("Name1").text);
        // Expected on OK: "JOHN SMITH" recased to "John Smith", "  Bea  " trimmed to "Bea", and
        // the empty third name set to "Player3".
        Run("set Name1 JOHN SMITH");
        Get<InputField>("Name2").text = "  Bea  ";
        Get<InputField>("Name3").text = "";
        Run("click OkButton");
        Assert.True(Shown("ClassicMenu"));
        Options.GetInstance().Load();
        Assert.Equal(new[] { "John Smith", "Bea", "Player3" }, Options.GetInstance().players_names);
    }

    [Fact]
    public void FourCapitalsAreKeptAndEachEmptyNameGetsItsPositionsDefault()
    {
        Run("click ClassicButton", "click NamesButton");
        Assert.Equal("ABCDe", Get<PlayersNamesAdapter>("PlayersNames").NameFilter("ABCDe"));
        foreach (string name in new[] { "Name1", "Name2", "Name3" })
        {
            Get<InputField>(name).text = " ";
        }
        Run("click OkButton");
        Assert.Equal(new[] { "Player1", "Player2", "Player3" }, Options.GetInstance().players_names);
    }

    [Fact]
    public void HoldingTheAskedColoursGoesOnAndRoundsCountUp()
    {
        Play();
        // Five moves still count as round 1. The sixth brings round 2.
        Moves(5);
        Assert.Equal("1", TextOf("Round"));
        Moves(1);
        Assert.Equal("2", TextOf("Round"));
        Assert.True(Shown("ClassicPlay"));
    }

    [Fact]
    public void APlayerIsOutForNotLettingGoWhenAskedOrLettingGoOfAHeldButton()
    {
        Play();
        // The third press comes without letting go of the first.
        Press();
        Press();
        Press();
        Assert.Equal("You did not let go of the button", TextOf("ReasonText"));
        Run("click RestartButton");
        // Restart resets the game, so the test's own record of held buttons must be emptied too.
        held.Clear();
        Release(Press());
        Assert.Equal("You let go of a held button", TextOf("ReasonText"));
    }

    [Fact]
    public void AFullBoardEndsTheGameAndLettingGoAfterwardsChangesNothing()
    {
        Play();
        ClassicGameGameplay gameplay = Get<ClassicGameGameplay>("ClassicPlay");
        foreach (ClassicGameButtonsColumn column in gameplay.buttonColumns)
        {
            // With no button left to ask for, the first press ends the game.
            column.buttonsAvailable.Clear();
        }
        ClassicGameButton[] buttons = gameplay.buttonColumns.SelectMany(c => c.buttons).ToArray();
        string pressed = Press();
        Assert.Equal("Game over", TextOf("ReasonText"));
        // A finger lifted while the play panel is still closing.
        gameplay.ButtonRelease(buttons.First(b => b.gameObject.name == pressed));
        // UNKNOWN means the late release did not put anyone out.
        Assert.Equal(ClassicGameGameplay.PLAYER_OUT_TYPE.UNKNOWN, ClassicGameGameplay.lastPlayerOutType);
    }

    [Fact]
    public void WithTwoPlayersTurnsPassLettingGoOffTurnIsOutAndTheLastOneLeftWins()
    {
        Play("Players2");
        Release(Press());
        Assert.False(Shown("Player1Panel"));
        Assert.True(Shown("ClassicPlay"));
        Run("down " + Wrong());
        Assert.Equal("Player2", TextOf("WinnerText"));
    }

    [Fact]
    public void WhenAnEarlierPlayerLetsGoOffTurnTheTurnAndItsFlashStayWithTheCurrentOne()
    {
        Play("Players3");
        string first = Press();
        Press();
        Release(first);
        Assert.False(Shown("Player1Panel"));
        Run("wait 1.5");
        // Twelve samples, 0.1 s apart. Player 3's ball must dip below half alpha at least once,
        // which shows that the turn flash is on player 3.
        Assert.Contains(Enumerable.Range(0, 12).Select(i => { Run("wait 0.1"); return Get<Image>("Player3Ball1").color.a; }), a => a < 0.5f);
        Run("down " + Wrong());
        Assert.False(Shown("Player3Panel"));
        Assert.True(Shown("Player2Panel"));
    }

    [Fact]
    public void GameOverShowsRoundsAndReasonAndCelebratesABetterRecord()
    {
        Play();
        Run("down " + Wrong());
        Assert.Equal("1", TextOf("RoundsText"));
        Assert.Equal("Wrong colour", TextOf("ReasonText"));
        Assert.False(Shown("WinnerBlock"));
        Assert.False(Get<Text>("NewRecordText").enabled);
        Run("click RestartButton");
        Moves(6);
        // The fanfare and the slapstick come after a delay, hence the wait of 1.1 s.
        string printed = Run("down " + Wrong(), "wait 1.1");
        Assert.Equal("2", TextOf("RoundsText"));
        Assert.True(Get<Text>("NewRecordText").enabled);
        Assert.True(Shown("Slapstick"));
        Assert.Contains("Sound: Fanfare plays", printed);
        Records.GetInstance().LoadClassic();
        Assert.Equal(2, Records.GetInstance().classic_level);
    }
}
