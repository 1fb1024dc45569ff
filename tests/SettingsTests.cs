/*
 * Checks that options, records, localization and encrypted preferences are saved, loaded and shown
 * as the scene expects. Most tests set fields of the Options or Records singletons directly, drive
 * the scene, and then call Load again to read back what went into PlayerPrefs. The localization
 * tests write a temporary language file into the build's Resources/Languages folder and delete it
 * in finally, so later tests find no extra language. One test starts Example.dll twice as separate
 * processes sharing a temp folder, which shows that saved state survives a restart.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : SceneTest
{
    [Fact]
    public void OptionsShowSavedValuesAndSaveChangesOnClose()
    {
        Options options = Options.GetInstance();
        // Values are set before the panel opens, so the toggle and slider show them instead of the
        // defaults left by the base constructor.
        options.enable_vibration = false;
        options.sfx_level = 0.5f;
        Run("click OptionsButton");
        Assert.False(Get<Toggle>("VibrationToggle").isOn);
        // The on-label text is disabled while its toggle shows off.
        Assert.False(Get<Text>("VibrationOn").enabled);
        Assert.Equal(0.5f, Get<Slider>("SoundsLevel").value);
        // Each click flips the shown state; only vibration was off, so afterwards music and sounds
        // are off and vibration is on, as the Load below reads back.
        Run("click MusicToggle", "click SoundsToggle", "click VibrationToggle", "set MusicLevel 0.3", "set SoundsLevel 0.2", "click CloseButton");
        Assert.True(Shown("MainMenu"));
        Assert.False(Get<AudioSource>("Music").isPlaying);
        // Load rereads PlayerPrefs, so the asserts check what CloseButton saved rather than the
        // values held in memory.
        options.Load();
        Assert.Equal(new[] { false, false, true }, new[] { options.enable_music, options.enable_sfx, options.enable_vibration });
        Assert.Equal(new[] { 0.3f, 0.2f }, new[] { options.music_level, options.sfx_level });
    }

    [Fact]
    public void EachSwitchIsSavedInItsOwnBit()
    {
        Options options = Options.GetInstance();
        // Each pass turns exactly one switch on, which catches two switches sharing a bit: with i
        // = 1, only enable_sfx may read back true.
        for (int i = 0; i < 3; i++)
        {
            options.enable_music = i == 0;
            options.enable_sfx = i == 1;
            options.enable_vibration = i == 2;
            options.Save();
            options.Load();
            Assert.Equal(new[] { i == 0, i == 1, i == 2 }, new[] { options.enable_music, options.enable_sfx, options.enable_vibration });
        }
    }

    [Fact]
    public void TheRecordTableShowsTheFiveTapRecordsAndTheClassicRecord()
    {
        // tap_table is static while classic_level is an instance field, hence the two ways of
        // setting them.
        Records.tap_table = new[] { 50, 40, 30, 20, 10 };
        Records.GetInstance().classic_level = 7;
        Run("click RecordsButton");
        Assert.Equal(new[] { "50", "40", "30", "20", "10" }, Enumerable.Range(1, 5).Select(i => TextOf("TapRecord" + i)));
        Assert.Equal("7", TextOf("ClassicRecord"));
    }

    [Fact]
    public void TapRecordsPlaceTiesBelowShiftDownAndLoadDamagedTablesAsFarAsTheyRead()
    {
        Records records = Records.GetInstance();
        Records.tap_table = new[] { 50, 40, 30, 20, 10 };
        // TapIsRecord gives the 1-based place a score would take, with ties placed after equal
        // scores: 35 goes in at 3, 30 goes in at 4 behind the existing 30, and 10 goes in at 6,
        // one past the five-entry table.
        Assert.Equal(3, records.TapIsRecord(35));
        Assert.Equal(4, records.TapIsRecord(30));
        Assert.Equal(6, records.TapIsRecord(10));
        // Inserting at place 3 shifts 30 and 20 down one place and drops the last entry, 10.
        records.TapRecodTableInsert(35, 3);
        Assert.Equal(new[] { 50, 40, 35, 30, 20 }, Records.tap_table);
        // A table with fewer than five '+'-separated entries is discarded entirely and loads as
        // all zeros.
        PlayerPrefs.SetString("records_tap", "50+40+30");
        records.LoadTap();
        Assert.Equal(new int[5], Records.tap_table);
        // Reading stops at the first unreadable entry, so 50 and 40 are kept and every entry from
        // x onward becomes 0.
        PlayerPrefs.SetString("records_tap", "50+40+x+20+10");
        records.LoadTap();
        Assert.Equal(new[] { 50, 40, 0, 0, 0 }, Records.tap_table);
    }

    [Fact]
    public void OtherGamesOpenTwoStoreLinksAndTheMoreTogglesSetTheirAnimatorFlags()
    {
        Run("click OtherGamesButton");
        string printed = Run("click Game1Button", "click Game2Button");
        // Counting the distinct printed store-link lines shows that the two buttons open different
        // addresses.
        Assert.Equal(2, printed.Split('\n').Where(l => l.StartsWith("Opens https://play.google.com/")).Distinct().Count());
        // Only Game1More was clicked, so only the Game1_More animator flag may be set.
        Run("click Game1More");
        Animator animator = Get<Animator>("OtherGames");
        Assert.True(animator.GetBool(Animator.StringToHash("Game1_More")));
        Assert.False(animator.GetBool(Animator.StringToHash("Game2_More")));
    }

    /// <summary>
    /// Writes the given JSON as the German language file beside the test build, overwriting any
    /// earlier one, and returns its path so the caller can delete it.
    /// </summary>
    static string Language(string json)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", "german.txt");
        File.WriteAllText(file, json);
        return file;
    }

    [Fact]
    public void AMissingLanguageFallsBackToEnglishAndAFileWithAnUnknownKeyIsRefused()
    {
        Localization localization = Localization.GetInstance();
        // With no French file present, the load fails and the current language stays English.
        Assert.False(localization.Load(SystemLanguage.French));
        Assert.Equal(SystemLanguage.English, localization.CurrectLanguage);
        string file = Language("{\"title\": \"Deutsch\", \"strings\": {\"PlayButton\": \"Spielen\"}, \"colours\": {}}");
        try
        {
            // Load refuses this file as a whole, so none of its strings apply and PlayButton keeps
            // its English text.
            Assert.False(localization.Load(SystemLanguage.German));
            Assert.Equal("Play", localization.Strings["PlayButton"]);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void ADuplicateKeyKeepsTheFirstABadArrayItemIsSkippedAndAShortArrayLeavesTheSceneOwn()
    {
        Localization localization = Localization.GetInstance();
        // The JSON repeats PlayButton and puts a number inside the reasons array; Load still
        // succeeds, keeping the first value and skipping the item that is not a string.
        string file = Language("{\"strings\": {\"PlayButton\": \"Spielen\", \"PlayButton\": \"Los\"}, " +
            "\"arrays\": {\"TapOnSpeedReasons\": [\"Kein Platz\", 1, \"Bombe\", \"Aus\"]}}");
        try
        {
            Assert.True(localization.Load(SystemLanguage.German));
        }
        finally
        {
            File.Delete(file);
        }
        Assert.Equal(new[] { "Kein Platz", "Bombe", "Aus" }, localization.Arrays["TapOnSpeedReasons"]);
        Run("click TapOnSpeedButton");
        Assert.Equal("Spielen", TextOf("PlayButton"));
        // The loaded reasons array is shorter than the scene's own, so ReasonText keeps the
        // scene's own entry, which reads DISABLED_BUTTON_PRESSED.
        Run("click PlayButton", "click Tap1");
        Assert.Equal("DISABLED_BUTTON_PRESSED", TextOf("ReasonText"));
    }

    /// <summary>
    /// Closing standard input lets the game see the end of the commands; all output is read before
    /// waiting for exit, so a full output pipe cannot stall the child.
    /// </summary>
    static string Start(string folder, string commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        start.WorkingDirectory = folder;
        start.RedirectStandardInput = start.RedirectStandardOutput = true;
        using (Process game = Process.Start(start))
        {
            game.StandardInput.Write(commands);
            game.StandardInput.Close();
            string printed = game.StandardOutput.ReadToEnd();
            game.WaitForExit();
            return printed;
        }
    }

    [Fact]
    public void SavedSettingsAndScoresAreThereAfterTheGameIsStartedAgain()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            // The first run turns vibration off, sets the sounds level, plays one classic round by
            // pressing and releasing Green1, and picks three players, then quits, so the second
            // run must read all of this back from what was saved in folder.
            Start(folder, "click OptionsButton\nclick VibrationToggle\nset SoundsLevel 0.25\nclick CloseButton\n" +
                "click ClassicButton\nclick PlayButton\ndown Green1\nup Green1\nclick MenuButton\n" +
                "click ClassicButton\nclick Players3\nclick PlayButton\nquit\n");
            // The second run only prints screens; each assert below finds a value set during the
            // first run.
            string printed = Start(folder, "click OptionsButton\nscreen\nclick CloseButton\nclick RecordsButton\nscreen\n" +
                "click CloseButton\nclick ClassicButton\nscreen\nquit\n");
            Assert.Contains("VibrationToggle \"Vibration\" [off]", printed);
            Assert.Contains("SoundsLevel 0.25", printed);
            Assert.Contains("ClassicRecord \"1\"", printed);
            Assert.Contains("Players3 \"3 players\" [on]", printed);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void AnEncryptedValueReadsBackWithItsPasswordOnly()
    {
        SecurePlayerPrefs.SetString("coins", "120", "secret");
        Assert.Equal("120", SecurePlayerPrefs.GetString("coins", "secret"));
        // Reading with a different password must not give back the plain value.
        Assert.NotEqual("120", SecurePlayerPrefs.GetString("coins", "other"));
    }

    [Fact]
    public void EmptyCipherTextIsRefusedAndAMissingKeyGivesTheDefault()
    {
        string plain;
        // Empty input fails and still sets the out value to an empty string.
        Assert.False(new DESEncryption().TryDecrypt("", "secret", out plain));
        Assert.Equal("", plain);
        // A key that was never stored returns the supplied default.
        Assert.Equal("none", SecurePlayerPrefs.GetString("missing", "none", "secret"));
    }

    [Fact]
    public void ATapOnACircleShakesBothAndVibratesWhenVibrationIsOn()
    {
        // One click moves both circles away from their origin; after 0.6 seconds of simulated time
        // the shake is over and Circle1 is back at zero.
        Assert.Contains("vibrator.vibrate(30)", Run("click Circle1"));
        Transform circle1 = scene.Find("Circle1").transform;
        Transform circle2 = scene.Find("Circle2").transform;
        Assert.NotEqual(Vector3.zero, circle1.localPosition);
        Assert.NotEqual(Vector3.zero, circle2.localPosition);
        Run("wait 0.6");
        Assert.Equal(Vector3.zero, circle1.localPosition);
        // Turning the option off in memory is enough, and the next tap prints no vibrate call.
        Options.GetInstance().enable_vibration = false;
        Assert.DoesNotContain("vibrate", Run("click Circle2"));
    }
}
