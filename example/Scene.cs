/*
 * Builds the whole menu-and-game UI in code as a tree of GameObjects under one inactive canvas,
 * fills every component field and wires each button, toggle and slider to gameplay and
 * ScreenManager calls, then activates the canvas. After that, Run turns one typed line into a
 * simulated pointer event, a field change, a key press, a pause message or a printout, and then
 * advances one frame. Commands reach objects only by name through Find, which sees active objects
 * alone, so a control is reachable only while its panel is open. Every text made through AddLabel
 * and every enum-name array made through Reasons is gathered for the LocalizationAdapter at the
 * end of construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does what Unity and the scene would do: builds the game's objects from its classes while they
/// are inactive, sets their fields and wires their buttons, activates them, then passes on what the
/// player types and runs a frame after each command.
/// </summary>
public class Scene
{
    /// <summary>
    /// Root of every panel and the owner of the canvas-wide components; Find and the screen
    /// printout start here.
    /// </summary>
    public GameObject canvas;
    /// <summary>
    /// Set by the quit command or the quit confirmation's Yes button; the read loop checks it
    /// before reading each line, so the rest of the input is left unread.
    /// </summary>
    public bool quit;

    ScreenManager manager;
    AudioManager audioManager;
    /// <summary>
    /// Every text made by AddLabel, titles and the labels of buttons and toggles alike; it is
    /// handed to localization once, so labels made after that point are not included.
    /// </summary>
    List<Text> labels = new List<Text>();
    /// <summary>
    /// The enum-name arrays made by Reasons, handed to localization together with the labels.
    /// </summary>
    List<StringsArray> arrays = new List<StringsArray>();

    /// <summary>
    /// Every field is set before the canvas goes active; panels are built after the canvas
    /// components because their buttons call the manager and audio manager captured here.
    /// </summary>
    public Scene()
    {
        canvas = new GameObject("Canvas");
        // Under Unity's rules, components added to an inactive object get no Awake, OnEnable or
        // Start until it becomes active, so every field below is set before any component's
        // start-up code runs.
        canvas.SetActive(false);
        Canvas uiCanvas = canvas.AddComponent<Canvas>();
        manager = canvas.AddComponent<ScreenManager>();
        // ScreenManager.Start calls Init on the canvas's IScreenManagerInit component, if there is
        // one, before opening its first panel.
        canvas.AddComponent<CustomScreenManagerInit>().canvas = uiCanvas;
        canvas.AddComponent<Config>();
        canvas.AddComponent<FPSDisplay>();
        audioManager = canvas.AddComponent<AudioManager>();
        // Music is a direct child of the canvas made before any panel, so it heads both Find's
        // search and the screen printout.
        audioManager.music = Sound(uiCanvas, "Music");
        canvas.AddComponent<RecordsAdapter>();

        // Panels become canvas children in this order, which is the order Find tries them and the
        // screen command prints them.
        Animator mainMenu = Panel("MainMenu");
        Animator tapMenu = Panel("TapOnSpeedMenu");
        Animator tapPlay = Panel("TapOnSpeedPlay");
        Animator tapGameOver = Panel("TapOnSpeedGameOver");
        Animator classicMenu = Panel("ClassicMenu");
        Animator playersNames = Panel("PlayersNames");
        Animator classicPlay = Panel("ClassicPlay");
        Animator classicGameOver = Panel("ClassicGameOver");
        Animator tapPause = Panel("TapOnSpeedPause");
        Animator classicPause = Panel("ClassicPause");
        Animator records = Panel("Records");
        Animator otherGames = Panel("OtherGames");
        Animator about = Panel("About");
        Animator options = Panel("Options");
        Animator quitConfirm = Panel("QuitConfirm");
        Animator messageBox = Panel("MessageBox");
        // ScreenManager.Start opens this panel, so it has to be set before Start runs, that is
        // before the canvas is activated.
        manager.initiallyOpen = mainMenu;

        MainMenuScreenManagerPanel mainPanel = mainMenu.gameObject.AddComponent<MainMenuScreenManagerPanel>();
        mainPanel.classicGameMenuAnim = classicMenu;
        mainPanel.tapOnSpeedMenuAnim = tapMenu;
        mainPanel.otherGamesPanelAnim = otherGames;
        mainPanel.aboutPanelAnim = about;
        mainPanel.optionsPanelAnim = options;
        mainPanel.recordsPanelAnim = records;
        mainPanel.quitConfirmAnim = quitConfirm;
        mainPanel.audioManager = audioManager;
        mainPanel.tabOnSpeedGameOverAnim = tapGameOver;
        mainPanel.classicGameOverAnim = classicGameOver;
        CirclesShake shake = mainMenu.gameObject.AddComponent<CirclesShake>();
        // Unlabelled buttons get an Image rather than a Text, so the circles don't join
        // localization; both call Shake on click.
        shake.circle1 = AddButton(mainMenu, "Circle1", shake.Shake, false).gameObject.transform;
        shake.circle2 = AddButton(mainMenu, "Circle2", shake.Shake, false).gameObject.transform;
        // Both circles are assigned before their size is set, so the chained assignment covers
        // both.
        shake.circle1.sizeDelta = shake.circle2.sizeDelta = new Vector2(300f, 300f);
        AddButton(mainMenu, "ClassicButton", () => manager.OpenPanel(classicMenu));
        AddButton(mainMenu, "TapOnSpeedButton", () => manager.OpenPanel(tapMenu));
        AddButton(mainMenu, "OptionsButton", () => manager.OpenPanel(options));
        AddButton(mainMenu, "RecordsButton", () => manager.OpenPanel(records));
        AddButton(mainMenu, "OtherGamesButton", () => manager.OpenPanel(otherGames));
        AddButton(mainMenu, "AboutButton", () => manager.OpenPanel(about));

        TapOnSpeedScreenManagerPanel tapMenuPanel = tapMenu.gameObject.AddComponent<TapOnSpeedScreenManagerPanel>();
        tapMenuPanel.tapOnSpeedGamePlayAnim = tapPlay;
        tapMenuPanel.tapOnSpeedPauseAnim = tapPause;
        tapMenuPanel.mainMenuAnim = mainMenu;
        AddLabel(tapMenu, "DifficultyTitle");
        // A ToggleGroup lets only one difficulty be on at a time; each toggle is made a child of
        // the group's object.
        ToggleGroup difficultyGroup = Add(tapMenu, "Difficulty").AddComponent<ToggleGroup>();
        TapOnSpeedDifficultySelect difficultySelect = difficultyGroup.gameObject.AddComponent<TapOnSpeedDifficultySelect>();
        // One toggle per difficulty from 0 to maxDifficulty inclusive, named Difficulty0 and up.
        difficultySelect.toggles = new Toggle[TapOnSpeedGameplay.maxDifficulty + 1];
        for (int i = 0; i < difficultySelect.toggles.Length; i++)
        {
            // A for loop shares one variable across iterations, so the lambda needs this copy;
            // capturing i would make every toggle pass the final count instead of its own index.
            int value = i;
            difficultySelect.toggles[i] = AddToggle(difficultyGroup, "Difficulty" + i, difficultyGroup, () => difficultySelect.SetDifficulty(value));
        }
        // Save runs before the play panel opens, so the chosen difficulty is stored by the time
        // gameplay starts.
        AddButton(tapMenu, "PlayButton", () =>
        {
            difficultySelect.Save();
            manager.OpenPanel(tapPlay);
        });

        TapOnSpeedGameplay tapGameplay = tapPlay.gameObject.AddComponent<TapOnSpeedGameplay>();
        TapOnSpeedPlayScreenManagerPanel tapPlayPanel = tapPlay.gameObject.AddComponent<TapOnSpeedPlayScreenManagerPanel>();
        tapPlayPanel.tapOnSpeedPauseAnim = tapPause;
        tapPlayPanel.manager = manager;
        tapGameplay.screenManager = manager;
        tapGameplay.gameOverPanelAnim = tapGameOver;
        tapGameplay.audioManager = audioManager;
        tapGameplay.scoreText = AddText(tapPlay, "Score");
        tapGameplay.recordTableImage = AddImage(tapPlay, "RecordPlace");
        tapGameplay.recordTableText = AddText(tapPlay, "RecordPlaceText");
        // The 16 tap buttons become children of Board, named Tap1 to Tap16; AddImage parents them
        // through the CanvasGroup's transform.
        tapGameplay.canvasGroup = Add(tapPlay, "Board").AddComponent<CanvasGroup>();
        tapGameplay.buttons = new Button[16];
        for (int i = 0; i < tapGameplay.buttons.Length; i++)
        {
            tapGameplay.buttons[i] = AddImage(tapGameplay.canvasGroup, "Tap" + (i + 1)).gameObject.AddComponent<Button>();
        }
        tapGameplay.pop = Sound(tapPlay, "Pop");
        tapGameplay.beep = Sound(tapPlay, "Beep");
        // The bomb is not parented to anything, so it sits outside the canvas where Find and the
        // screen printout never reach it.
        tapGameplay.bomb = new GameObject("Bomb");
        tapGameplay.bomb.AddComponent<Image>().color = Color.black;
        // Pause runs on the gameplay before its pause panel opens; the Resume and Restart buttons
        // built in Pause undo it.
        AddButton(tapPlay, "PauseButton", () =>
        {
            tapGameplay.Pause();
            manager.OpenPanel(tapPause);
        });

        TapOnSpeedGameOver tapOver = tapGameOver.gameObject.AddComponent<TapOnSpeedGameOver>();
        TapOnSpeedGameOverScreenManagerPanel tapOverPanel = tapGameOver.gameObject.AddComponent<TapOnSpeedGameOverScreenManagerPanel>();
        tapOverPanel.tapOnSpeedGamePlayAnim = tapPlay;
        tapOverPanel.mainMenuAnim = mainMenu;
        AddLabel(tapGameOver, "GameOverTitle");
        tapOver.scoreText = AddText(tapGameOver, "FinalScore");
        tapOver.typeText = AddText(tapGameOver, "ReasonText");
        // The reason strings are the names of GAME_OVER_TYPE, ordered by their values.
        tapOver.typeTextArray = Reasons(tapGameOver, "TapOnSpeedReasons", typeof(TapOnSpeedGameplay.GAME_OVER_TYPE));
        tapOver.recordTableImage = AddImage(tapGameOver, "TablePlace");
        tapOver.recordTableText = AddText(tapGameOver, "TablePlaceText");
        tapOver.newRecordText = AddLabel(tapGameOver, "NewRecordText");
        tapOver.inRecordTableText = AddLabel(tapGameOver, "InRecordTableText");
        GameOverParts(tapOver, tapGameOver, tapPlay, mainMenu);

        ClassicGameScreenManagerPanel classicMenuPanel = classicMenu.gameObject.AddComponent<ClassicGameScreenManagerPanel>();
        classicMenuPanel.classicGamePlayAnim = classicPlay;
        classicMenuPanel.classicGamePauseAnim = classicPause;
        classicMenuPanel.mainMenuAnim = mainMenu;
        classicMenuPanel.playersNamesAnim = playersNames;
        ClassicGameDifficultySelect classicSelect = classicMenu.gameObject.AddComponent<ClassicGameDifficultySelect>();
        AddLabel(classicMenu, "PlayersTitle");
        classicSelect.playesGroup = Add(classicMenu, "PlayersGroup").AddComponent<ToggleGroup>();
        // Three player-count toggles pass 1, 2 and 3; the per-iteration copy of i + 1 is needed
        // for the same capture reason as the difficulty toggles.
        classicSelect.playesToggles = new Toggle[3];
        for (int i = 0; i < classicSelect.playesToggles.Length; i++)
        {
            int value = i + 1;
            classicSelect.playesToggles[i] = AddToggle(classicSelect.playesGroup, "Players" + value, classicSelect.playesGroup, () => classicSelect.SetPlayesCount(value));
        }
        AddLabel(classicMenu, "TouchesTitle");
        classicSelect.touchesGroup = Add(classicMenu, "TouchesGroup").AddComponent<ToggleGroup>();
        // Four touch-count toggles, named Touches2 to Touches5, pass 2 to 5.
        classicSelect.touchesToggle = new Toggle[4];
        for (int i = 0; i < classicSelect.touchesToggle.Length; i++)
        {
            int value = i + 2;
            classicSelect.touchesToggle[i] = AddToggle(classicSelect.touchesGroup, "Touches" + value, classicSelect.touchesGroup, () => classicSelect.SetMaxTouches(value));
        }
        AddButton(classicMenu, "PlayButton", () =>
        {
            classicSelect.Save();
            manager.OpenPanel(classicPlay);
        });
        AddButton(classicMenu, "NamesButton", () => manager.OpenPanel(playersNames));

        playersNames.gameObject.AddComponent<PlayersNamesPanel>();
        PlayersNamesAdapter namesAdapter = playersNames.gameObject.AddComponent<PlayersNamesAdapter>();
        AddLabel(playersNames, "NamesTitle");
        namesAdapter.inputFields = new InputField[3];
        for (int i = 0; i < namesAdapter.inputFields.Length; i++)
        {
            // Name1 to Name3 are bare InputFields with no Text, so they aren't localized and are
            // filled with the set command.
            namesAdapter.inputFields[i] = Add(playersNames, "Name" + (i + 1)).AddComponent<InputField>();
        }
        // Saves first, then returns to the panel ScreenManager recorded as previous, the classic
        // menu when reached through NamesButton.
        AddButton(playersNames, "OkButton", () =>
        {
            namesAdapter.Save();
            manager.OpenPrevious();
        });

        ClassicGameGameplay classicGameplay = classicPlay.gameObject.AddComponent<ClassicGameGameplay>();
        ClassicGamePlayScreenManagerPanel classicPlayPanel = classicPlay.gameObject.AddComponent<ClassicGamePlayScreenManagerPanel>();
        classicPlayPanel.classicGamePauseAnim = classicPause;
        classicPlayPanel.manager = manager;
        classicGameplay.screenManager = manager;
        classicGameplay.gameOverPanelAnim = classicGameOver;
        classicGameplay.audioManager = audioManager;
        AddLabel(classicPlay, "RoundLabel");
        classicGameplay.roundText = AddText(classicPlay, "Round");
        // Each of the three score panels holds its player's name text and five ball images, e.g.
        // Player2Panel with Player2Name and Player2Ball1 to Player2Ball5.
        classicGameplay.scorePanels = new ClassicGamePlayer[3];
        for (int i = 0; i < classicGameplay.scorePanels.Length; i++)
        {
            ClassicGamePlayer player = new ClassicGamePlayer();
            string name = "Player" + (i + 1);
            player.panel = Add(classicPlay, name + "Panel");
            player.playerName = AddText(player.panel.transform, name + "Name");
            player.balls = new Image[5];
            for (int j = 0; j < player.balls.Length; j++)
            {
                player.balls[j] = AddImage(player.panel.transform, name + "Ball" + (j + 1));
            }
            classicGameplay.scorePanels[i] = player;
        }
        classicGameplay.canvasGroup = Add(classicPlay, "ClassicBoard").AddComponent<CanvasGroup>();
        // Four columns of four buttons, named by colour and row from Green1 to Red4; each object
        // gets a Button before its ClassicGameButton.
        string[] colours = { "Green", "Yellow", "Blue", "Red" };
        classicGameplay.buttonColumns = new ClassicGameButtonsColumn[colours.Length];
        for (int i = 0; i < colours.Length; i++)
        {
            ClassicGameButtonsColumn column = new ClassicGameButtonsColumn();
            column.buttons = new ClassicGameButton[4];
            for (int j = 0; j < column.buttons.Length; j++)
            {
                GameObject button = AddImage(classicGameplay.canvasGroup, colours[i] + (j + 1)).gameObject;
                button.AddComponent<Button>();
                column.buttons[j] = button.AddComponent<ClassicGameButton>();
            }
            classicGameplay.buttonColumns[i] = column;
        }
        classicGameplay.pop = Sound(classicPlay, "Pop");
        classicGameplay.beep = Sound(classicPlay, "Beep");
        AddButton(classicPlay, "PauseButton", () =>
        {
            classicGameplay.Pause();
            manager.OpenPanel(classicPause);
        });

        ClassicGameOver classicOver = classicGameOver.gameObject.AddComponent<ClassicGameOver>();
        ClassicGameOverScreenManagerPanel classicOverPanel = classicGameOver.gameObject.AddComponent<ClassicGameOverScreenManagerPanel>();
        classicOverPanel.classicGamePlayAnim = classicPlay;
        classicOverPanel.mainMenuAnim = mainMenu;
        AddLabel(classicGameOver, "GameOverTitle");
        AddLabel(classicGameOver, "RoundsLabel");
        classicOver.roundsPassedText = AddText(classicGameOver, "RoundsText");
        classicOver.typeText = AddText(classicGameOver, "ReasonText");
        classicOver.typeTextArray = Reasons(classicGameOver, "ClassicReasons", typeof(ClassicGameGameplay.PLAYER_OUT_TYPE));
        // The winner label and text are children of WinnerBlock, so hiding that block hides both.
        classicOver.winnerBlock = Add(classicGameOver, "WinnerBlock");
        AddLabel(classicOver.winnerBlock.transform, "WinnerLabel");
        classicOver.winnerText = AddText(classicOver.winnerBlock.transform, "WinnerText");
        classicOver.newRecordText = AddLabel(classicGameOver, "NewRecordText");
        GameOverParts(classicOver, classicGameOver, classicPlay, mainMenu);

        // Both games share one pause builder and the same pause-panel component, differing only in
        // the panels and gameplay passed in.
        Pause(tapPause, tapMenu, options, tapPlay, tapGameplay);
        Pause(classicPause, classicMenu, options, classicPlay, classicGameplay);

        records.gameObject.AddComponent<RecordTableScreenManagerPanel>();
        RecordTableAdapter recordTable = records.gameObject.AddComponent<RecordTableAdapter>();
        AddLabel(records, "RecordsTitle");
        AddLabel(records, "TapOnSpeedRecordsLabel");
        // One text per record table row, named TapRecord1 up to the table size.
        recordTable.tap_records = new Text[Records.TAP_RECORD_TABLE_SIZE];
        for (int i = 0; i < recordTable.tap_records.Length; i++)
        {
            recordTable.tap_records[i] = AddText(records, "TapRecord" + (i + 1));
        }
        AddLabel(records, "ClassicRecordLabel");
        recordTable.classicRecord = AddText(records, "ClassicRecord");
        AddButton(records, "CloseButton", manager.OpenPrevious);

        OtherGamesScreenManagerPanel otherGamesPanel = otherGames.gameObject.AddComponent<OtherGamesScreenManagerPanel>();
        OtherGames otherGamesLinks = otherGames.gameObject.AddComponent<OtherGames>();
        AddLabel(otherGames, "OtherGamesTitle");
        AddButton(otherGames, "Game1Button", otherGamesLinks.OpenGame1);
        // These toggles have no group, so the callback slot of AddToggle is unused; the panel's
        // handler is added directly and receives both on and off.
        AddToggle(otherGames, "Game1More", null, null).onValueChanged.AddListener(otherGamesPanel.Game1_More);
        AddButton(otherGames, "Game2Button", otherGamesLinks.OpenGame2);
        AddToggle(otherGames, "Game2More", null, null).onValueChanged.AddListener(otherGamesPanel.Game2_More);
        AddButton(otherGames, "CloseButton", manager.OpenPrevious);

        about.gameObject.AddComponent<AboutScreenManagerPanel>();
        AddLabel(about, "AboutTitle");
        AddLabel(about, "AboutText");
        AddButton(about, "CloseButton", manager.OpenPrevious);

        OptionsScreenManagerPanel optionsPanel = options.gameObject.AddComponent<OptionsScreenManagerPanel>();
        OptionsAdapter optionsAdapter = options.gameObject.AddComponent<OptionsAdapter>();
        OptionsListener optionsListener = options.gameObject.AddComponent<OptionsListener>();
        optionsPanel.messageBoxPanel = messageBox;
        optionsPanel.sreenManager = manager;
        optionsPanel.optionsManager = optionsAdapter;
        AddLabel(options, "OptionsTitle");
        // AddSwitch turns each switch on before adding its listeners, so the setters aren't called
        // at build time; the music switch also reaches the audio manager.
        optionsListener.musicToggle = AddSwitch(options, "Music", optionsAdapter.MusicEnabled);
        optionsListener.musicToggle.onValueChanged.AddListener(audioManager.MusicEnabled);
        optionsListener.sfxToggle = AddSwitch(options, "Sounds", optionsAdapter.SFXEnabled);
        optionsListener.vibrationToggle = AddSwitch(options, "Vibration", optionsAdapter.VibrationEnabled);
        // Sliders get only their setter; their value stays the Slider's default until set or
        // changed.
        optionsListener.musicSlider = AddSlider(options, "MusicLevel", optionsAdapter.MusicLevel);
        optionsListener.sfxSlider = AddSlider(options, "SoundsLevel", optionsAdapter.SFXLevel);
        AddButton(options, "CloseButton", optionsPanel.Close);

        quitConfirm.gameObject.AddComponent<QuitConfirmScreenManagerPanel>();
        AddLabel(quitConfirm, "QuitText");
        // Yes ends the read loop through the quit flag rather than closing a panel.
        AddButton(quitConfirm, "YesButton", () => quit = true);
        AddButton(quitConfirm, "NoButton", manager.OpenPrevious);

        MessageBoxManager messages = canvas.AddComponent<MessageBoxManager>();
        messages.sreenMaganer = manager;
        messages.messageBoxPanel = messageBox;
        messages.messageBoxText = AddText(messageBox, "MessageText");
        AddButton(messageBox, "MessageOkButton", manager.OpenPrevious);

        LocalizationAdapter localization = canvas.AddComponent<LocalizationAdapter>();
        // Taken now, after every AddLabel and Reasons call above; anything labelled later would be
        // missed.
        localization.texts = labels.ToArray();
        localization.arrays = arrays.ToArray();

        // Activation starts the components filled above; one frame then runs so the initial panel
        // is open before the first command, just as every command is followed by a frame.
        canvas.SetActive(true);
        Host.RunFrame();
    }

    /// <summary>
    /// Builds a pause panel; Resume and Restart close it through CloseCurrent, which brings back
    /// the panel most recently left open beneath, skipping any since deactivated.
    /// </summary>
    void Pause(Animator pause, Animator menu, Animator options, Animator play, IGameplay gameplay)
    {
        TapOnSpeedPauseScreenManagerPanel panel = pause.gameObject.AddComponent<TapOnSpeedPauseScreenManagerPanel>();
        panel.menuAnim = menu;
        panel.optionsPanelAnim = options;
        panel.gamePlayAnim = play;
        panel.gamePlayPanel = play.gameObject;
        panel.screenManager = manager;
        AddLabel(pause, "PauseTitle");
        AddButton(pause, "ResumeButton", () =>
        {
            gameplay.Resume();
            manager.CloseCurrent();
        });
        AddButton(pause, "RestartButton", () =>
        {
            // The pause button left the game paused, so Resume follows Restart before the panel
            // closes.
            gameplay.Restart();
            gameplay.Resume();
            manager.CloseCurrent();
        });
        AddButton(pause, "OptionsButton", () => manager.OpenPanel(options));
        // Menu and options open through OpenPanel, so the pause panel's OnClose decides whether it
        // stays beneath them.
        AddButton(pause, "MenuButton", () => manager.OpenPanel(menu));
    }

    void GameOverParts(GameOver gameOver, Animator panel, Animator play, Animator mainMenu)
    {
        gameOver.audioManager = audioManager;
        gameOver.fanfare = Sound(panel, "Fanfare");
        gameOver.slapstick = Add(panel, "Slapstick");
        // The slapstick object starts inactive, so it and its children are skipped by Find and the
        // printout until something activates it.
        gameOver.slapstick.SetActive(false);
        gameOver.slapstick.AddComponent<Image>();
        gameOver.slapstick.AddComponent<AudioSource>();
        Slapstick slapstick = gameOver.slapstick.AddComponent<Slapstick>();
        // Two blank sprites fill the confetti list.
        slapstick.confetti = new Sprite[] { new Sprite(), new Sprite() };
        slapstick.spawn = Add(gameOver.slapstick.transform, "Spawn").transform;
        slapstick.explosion = AddImage(gameOver.slapstick.transform, "Explosion");
        slapstick.audioManager = audioManager;
        // Restart reopens the play panel through OpenPanel, and Menu goes to the main menu.
        AddButton(panel, "RestartButton", () => manager.OpenPanel(play));
        AddButton(panel, "MenuButton", () => manager.OpenPanel(mainMenu));
    }

    /// <summary>
    /// Creates a child holding the enum's member names, in order of value as Enum.GetNames gives
    /// them, and records it for localization.
    /// </summary>
    StringsArray Reasons(Animator panel, string name, Type reasons)
    {
        StringsArray array = Add(panel, name).AddComponent<StringsArray>();
        array.strings = Enum.GetNames(reasons);
        arrays.Add(array);
        return array;
    }

    Animator Panel(string name)
    {
        GameObject panel = Add(canvas.transform, name);
        // Panels start inactive; ScreenManager.OpenPanel activates one and Close deactivates it,
        // so only the open panel and those kept beneath are visible to commands.
        panel.SetActive(false);
        return panel.AddComponent<Animator>();
    }

    GameObject Add(Component parent, string name)
    {
        GameObject go = new GameObject(name);
        // Parenting through the component's transform lets any component on the parent object
        // stand for that object.
        go.transform.SetParent(parent.transform);
        return go;
    }

    Text AddText(Component parent, string name)
    {
        return Add(parent, name).AddComponent<Text>();
    }

    /// <summary>
    /// Like AddText, but the text is also recorded for localization; buttons and toggles are
    /// labelled through this.
    /// </summary>
    Text AddLabel(Component parent, string name)
    {
        Text label = AddText(parent, name);
        labels.Add(label);
        return label;
    }

    Image AddImage(Component parent, string name)
    {
        return Add(parent, name).AddComponent<Image>();
    }

    AudioSource Sound(Component parent, string name)
    {
        return Add(parent, name).AddComponent<AudioSource>();
    }

    Button AddButton(Component parent, string name, UnityAction onClick, bool labelled = true)
    {
        // Labelled buttons carry a Text that joins localization, unlabelled ones an Image that
        // doesn't.
        GameObject go = labelled ? AddLabel(parent, name).gameObject : AddImage(parent, name).gameObject;
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// A toggle of a group calls onTurnedOn when it is turned on.
    /// </summary>
    Toggle AddToggle(Component parent, string name, ToggleGroup group, UnityAction onTurnedOn)
    {
        // The toggle sits on its own labelled object, so its name is a localized text and Find
        // reaches it by that name.
        Toggle toggle = AddLabel(parent, name).gameObject.AddComponent<Toggle>();
        // Without a group no listener is added and onTurnedOn is never called, so callers pass
        // null for both.
        if (group != null)
        {
            toggle.group = group;
            toggle.onValueChanged.AddListener(on =>
            {
                // Only turning on calls back; when a group turns one toggle off as another goes
                // on, only the new one reports.
                if (on)
                {
                    onTurnedOn();
                }
            });
        }
        return toggle;
    }

    /// <summary>
    /// An options switch: on, as a new toggle is, with a ToggleMobile showing its mark and "on" text.
    /// </summary>
    Toggle AddSwitch(Component panel, string name, UnityAction<bool> setter)
    {
        Toggle toggle = AddToggle(panel, name + "Toggle", null, null);
        // Set before any listener is added, so neither the setter nor ValueChanged hears this
        // first value.
        toggle.isOn = true;
        ToggleMobile mobile = toggle.gameObject.AddComponent<ToggleMobile>();
        mobile.image = AddImage(toggle, name + "Mark");
        mobile.text = AddLabel(toggle, name + "On");
        // On each change the setter runs before the ToggleMobile update, in the order the
        // listeners were added.
        toggle.onValueChanged.AddListener(setter);
        toggle.onValueChanged.AddListener(mobile.ValueChanged);
        return toggle;
    }

    Slider AddSlider(Component panel, string name, UnityAction<float> setter)
    {
        Slider slider = Add(panel, name).AddComponent<Slider>();
        slider.onValueChanged.AddListener(setter);
        return slider;
    }

    /// <summary>
    /// The active object of that name under the canvas, or null.
    /// </summary>
    public GameObject Find(string name)
    {
        return Find(canvas.transform, name);
    }

    /// <summary>
    /// Depth first in child order, entering only children active in themselves, so inactive panels
    /// and everything under them are skipped. The first match wins when names repeat: both menus
    /// hold a PlayButton, and only an active panel's is found, the earlier panel's if both are
    /// active.
    /// </summary>
    GameObject Find(Transform parent, string name)
    {
        foreach (Transform child in Children(parent))
        {
            if (child.gameObject.activeSelf)
            {
                // A matching child is returned without looking inside it; otherwise its whole
                // subtree is searched before its later siblings.
                GameObject found = child.name == name ? child.gameObject : Find(child, name);
                if (found != null)
                {
                    return found;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Lazily yields children by index, so the order is the transform's child order.
    /// </summary>
    static IEnumerable<Transform> Children(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            yield return parent.GetChild(i);
        }
    }

    /// <summary>
    /// Runs one command, then a frame. Unknown names and commands get a one-line answer.
    /// </summary>
    public void Run(string line)
    {
        // At most three parts, so a value keeps its inner spaces: "set Name1 Ann Lee" gives set,
        // Name1 and "Ann Lee". An empty line gives an empty command, which falls to the
        // unknown-command answer.
        string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string command = parts.Length > 0 ? parts[0] : string.Empty;
        string name = parts.Length > 1 ? parts[1] : string.Empty;
        string value = parts.Length > 2 ? parts[2] : string.Empty;
        // Looked up for every command; back, wait, pause, resume, screen and quit ignore it.
        GameObject target = Find(name);
        float number;

        switch (command)
        {
            case "click":
            case "down":
            case "up":
                // A failed pointer command answers and returns before the frame, so nothing
                // advances; the same holds for every early return below.
                if (!Pointer(command, target))
                {
                    Console.WriteLine("Nothing to " + command + " named '" + name + "'");
                    return;
                }
                break;
            case "set":
                Slider slider = target != null ? target.GetComponent<Slider>() : null;
                InputField field = target != null ? target.GetComponent<InputField>() : null;
                // A slider wins when the value parses as a number in invariant culture, so "0.5"
                // works under any locale; a non-number falls through to an input field on the same
                // object, if any.
                if (slider != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    slider.value = number;
                }
                else if (field != null)
                {
                    field.text = value;
                }
                else
                {
                    Console.WriteLine("No slider or input field named '" + name + "' takes '" + value + "'");
                    return;
                }
                break;
            case "back":
                // Escape is what ScreenManager.Update watches: in the frame after this, the open
                // panel's OnBackClick, or the lack of such a panel component, decides whether
                // OpenPrevious runs.
                Host.PressKey(KeyCode.Escape);
                break;
            case "wait":
                if (!float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    Console.WriteLine("wait takes seconds, such as: wait 0.5");
                    return;
                }
                // The loop runs one frame fewer than the count, since the frame after the switch
                // completes it. With a delta time of 0.25, wait 1 gives Ceiling(4) = 4, three
                // frames here and the fourth below; a wait no longer than one delta gets only the
                // final frame.
                for (int frames = (int)Math.Ceiling(number / Time.deltaTime); frames > 1; frames--)
                {
                    Host.RunFrame();
                }
                break;
            case "pause":
            case "resume":
                // Sends OnApplicationPause to the canvas and everything below it, with true for
                // pause and false for resume.
                canvas.BroadcastMessage("OnApplicationPause", command == "pause");
                break;
            case "screen":
                // Prints the tree first, then lets components that draw in OnGUI run once.
                Print(canvas, string.Empty);
                canvas.BroadcastMessage("OnGUI");
                break;
            case "quit":
                quit = true;
                break;
            default:
                Console.WriteLine("Unknown command '" + command + "': click, set, down, up, back, wait, pause, resume, screen or quit");
                return;
        }
        Host.RunFrame();
    }

    /// <summary>
    /// Calls at most one handler, the one matching the command, with fresh event data; false means
    /// no target or no handler of that kind on it, e.g. down on a plain label.
    /// </summary>
    static bool Pointer(string command, GameObject target)
    {
        if (target == null)
        {
            return false;
        }
        if (command == "click" && target.GetComponent<IPointerClickHandler>() != null)
        {
            target.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
        }
        else if (command == "down" && target.GetComponent<IPointerDownHandler>() != null)
        {
            target.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
        }
        else if (command == "up" && target.GetComponent<IPointerUpHandler>() != null)
        {
            target.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// One line an active object: its text, toggle, slider, input, image and animator parameters.
    /// </summary>
    static void Print(GameObject go, string indent)
    {
        // One line per object, indented two more spaces per level, so the canvas has none and its
        // panels two.
        string line = indent + go.name;
        Text text = go.GetComponent<Text>();
        if (text != null)
        {
            line += text.enabled ? " \"" + text.text + "\"" : " (text hidden)";
        }
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null)
        {
            // A toggle that can't be interacted with is marked locked after its state.
            line += (toggle.isOn ? " [on]" : " [off]") + (toggle.IsInteractable() ? string.Empty : " locked");
        }
        Slider slider = go.GetComponent<Slider>();
        if (slider != null)
        {
            // Up to two decimals with no trailing zeros: 0.5 prints as 0.5, 1 as 1, 0.333 as 0.33.
            line += " " + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
        }
        InputField field = go.GetComponent<InputField>();
        if (field != null)
        {
            line += " [" + field.text + "]";
        }
        Image image = go.GetComponent<Image>();
        if (image != null)
        {
            // Fill is shown only below 1, so a full image prints just its colour.
            line += image.enabled ? " " + image.color + (image.fillAmount < 1f ? " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : string.Empty) : " (image hidden)";
        }
        Animator animator = go.GetComponent<Animator>();
        if (animator != null)
        {
            line += " (" + animator + ")";
        }
        Console.WriteLine(line);
        foreach (Transform child in Children(go.transform))
        {
            // Only children active in themselves are printed, matching what Find can reach.
            if (child.gameObject.activeSelf)
            {
                Print(child.gameObject, indent + "  ");
            }
        }
    }
}
