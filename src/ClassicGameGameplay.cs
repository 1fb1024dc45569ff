/*
 * Runs the classic mode. Each move picks a random column that still has free buttons, flashes that
 * column's color on the current player's ball, and waits for that player to press a button in the
 * column while keeping the buttons they still hold pressed. OnEnable wires every column button
 * back to this component and calls Restart, which shows the first playesCount score panels and
 * makes the first move. ButtonPress and ButtonRelease, called by the buttons, either pass the turn
 * through NextPlayer and NextMove or call PlayerOut, which removes a player and calls GameOver
 * when the last one goes. Results are left in the static fields for the game-over screen, and the
 * flashing runs in Fade coroutines that are steered through the shared animInstances flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class ClassicGameGameplay : MonoBehaviour, IGameplay
{
    /// <summary>
    /// ClassicGameOver casts these values to int to index its text array, so their order must match
    /// the order of those texts.
    /// </summary>
    public enum PLAYER_OUT_TYPE
    {
        WRONG_COLOR_HIT,
        NOT_RELEASED_DISABLED_BUTTON,
        RELEASED_ACTIVE_BUTTON,
        UNKNOWN
    };

    /// <summary>
    /// Round 1 allows 6 moves; when the round advances to 2, movesPerRound becomes 6 + 2 * 2 = 10,
    /// and it becomes 12 for round 3.
    /// </summary>
    private const int MOVES_PER_ROUND_INITIAL = 6;
    private const int MOVES_PER_ROUND_MULTIPLIER = 2;

    public ClassicGameButtonsColumn[] buttonColumns;
    public ClassicGamePlayer[] scorePanels;
    public AudioManager audioManager;
    public AudioSource pop;
    public AudioSource beep;
    public Text roundText;
    public CanvasGroup canvasGroup;
    public ScreenManager screenManager;
    public Animator gameOverPanelAnim;

    /// <summary>
    /// Maps a Fade coroutine id to its state: 1 keeps it flashing, 0 stops it in the column color,
    /// and -1 stops it and restores defScoreColor.
    /// </summary>
    private Dictionary<int, int> animInstances = new Dictionary<int, int>();
    private readonly float FADE_STEP = 0.1f;
    private readonly float FADE_STEP_DELAY = 0.05f;
    private readonly float FADE_COLOR_STAY_DELAY = 0.3f;
    private readonly float FADE_MIN = 0.2f;
    private List<ClassicGamePlayer> activePlayers = new List<ClassicGamePlayer>();
    private int round = 1;
    private int movesPerRound = MOVES_PER_ROUND_INITIAL;
    private GameColors gameColors;
    private int currentPlayerIndex;
    private int currentColIndex;
    private Options options;
    private int movesCounter;
    private bool gameRunning;
    /// <summary>
    /// Holds the same values as ClassicGamePlayer.defColor, so a ball reset by Fade matches a ball
    /// reset by Clear.
    /// </summary>
    readonly Color defScoreColor = new Color(0.9216f, 0.9255f, 0.9255f);

    /// <summary>
    /// These statics carry settings into Restart and ClassicGamePlayer, and they carry the results
    /// of the last game to ClassicGameOver.
    /// </summary>
    public static int playesCount = 0;
    public static int maxTouches = 0;
    public static int lastRoundsPassed = 0;
    public static PLAYER_OUT_TYPE lastPlayerOutType = PLAYER_OUT_TYPE.UNKNOWN;
    public static string lastWinnerName = string.Empty;

    void OnEnable()
    {
        options = Options.GetInstance();
        gameColors = GameColors.GetInstance();

        // Columns beyond the number of colors are never wired, so presses on them never reach this
        // component.
        int n = Mathf.Min(buttonColumns.Length, gameColors.buttonColors.Length);
        for (int i = 0; i < n; ++i)
        {
            Color color = gameColors.buttonColors[i];
            Color disabledColor = gameColors.buttonColorsDisabled[i];
            ClassicGameButtonsColumn buttonsColumn = buttonColumns[i];

            int x = 0;
            foreach (ClassicGameButton button in buttonsColumn.buttons)
            {
                button.gameButton = new GameButton()
                {
                    button = button.GetComponent<Button>(),
                    color = color,
                    disabledColor = disabledColor,
                    image = button.GetComponent<Image>()
                };
                button.col = i;
                // The row is the button's position inside its column, which the column's Press and
                // Release take.
                button.row = x++;
                button.gameController = this;
            }
        }

        // options.players_names needs at least one entry per score panel.
        for (int i = scorePanels.Length - 1; i >= 0; --i)
        {
            scorePanels[i].playerName.text = options.players_names[i];
        }

        audioManager.MusicEnabled(false);

        Restart();
    }

    public void Restart()
    {
        gameRunning = false;
        // Flags every running flash to stop and to restore the default ball color.
        AnimationStop(true);
        int startIndex = scorePanels.Length - 1;
        int finalIndex = playesCount - 1;
        activePlayers.Clear();

        // Hides panels from the top index down to playesCount, then shows the rest. With 3 panels
        // and playesCount 2, panel 2 is hidden, and panels 1 and 0 are inserted at the front,
        // which keeps activePlayers in panel order 0, 1.
        for (; startIndex > finalIndex; --startIndex)
        {
            ClassicGamePlayer scorePanel = scorePanels[startIndex];
            scorePanel.panel.SetActive(false);
        }

        for (; startIndex >= 0; --startIndex)
        {
            ClassicGamePlayer scorePanel = scorePanels[startIndex];
            scorePanel.panel.SetActive(true);
            activePlayers.Insert(0, scorePanel);
        }

        currentPlayerIndex = 0;

        for (int i = 0; i < playesCount; ++i)
        {
            // Clear sizes each player's held-button slots from maxTouches, so maxTouches must be
            // set before Restart.
            scorePanels[i].Clear();
        }

        foreach (ClassicGameButtonsColumn col in buttonColumns)
        {
            col.Clear();
        }

        round = 1;
        movesCounter = 0;
        movesPerRound = MOVES_PER_ROUND_INITIAL;

        // Input was switched off by GameOver or Pause, so it is switched back on here.
        canvasGroup.interactable = true;
        roundText.text = round.ToString();

        // The first move is picked while gameRunning is still false, so a button event raised
        // during the reset is ignored.
        NextMove();

        gameRunning = true;
    }

    public void Pause()
    {
        // The music plays only while paused.
        canvasGroup.interactable = gameRunning = false;
        audioManager.MusicEnabled(true);
    }

    public void Resume()
    {
        canvasGroup.interactable = gameRunning = true;
        audioManager.MusicEnabled(false);
        // The game continues only while movesCounter is at most 1; otherwise Resume starts it
        // over.
        if (movesCounter > 1)
        {
            Restart();
        }
    }

    /// <summary>
    /// Picks the column for the current player's next press, starts that player's flash, and asks
    /// the player to release the button held in their current slot. It then counts the move toward
    /// the round.
    /// </summary>
    public void NextMove()
    {
        if (activePlayers.Count == 0)
        {
            return;
        }
        ClassicGamePlayer player = activePlayers[currentPlayerIndex];

        List<int> cols = new List<int>();
        int counter = 0;
        int availablesCounter = 0;
        foreach (ClassicGameButtonsColumn col in buttonColumns)
        {
            if (col.buttonsAvailable.Count > 0)
            {
                cols.Add(counter);
                availablesCounter++;
            }
            counter++;
        }

        if (availablesCounter == 0)
        {
            // No column has a free button left, so the game ends with no player at fault.
            GameOver(PLAYER_OUT_TYPE.UNKNOWN);
            return;
        }

        // The int overload of Random.Range excludes its upper bound, so this picks one of the free
        // columns evenly.
        currentColIndex = cols[UnityEngine.Random.Range(0, availablesCounter)];

        AnimationStart(player.GetCurrentBall(), gameColors.buttonColors[currentColIndex]);

        ClassicGameButtonsColumn buttonsColumn = buttonColumns[currentColIndex];
        buttonsColumn.Select();

        // Sets player.buttonToRelease to the button held in the current slot, or to null when that
        // slot is empty; ButtonPress puts the player out if it is still set.
        player.UnsetCurrentButton(buttonColumns);

        // With the initial 6, the round advances on the seventh NextMove after Restart, which
        // resets movesCounter to 0.
        if (movesCounter >= movesPerRound)
        {
            movesCounter = 0;
            ++round;
            movesPerRound = MOVES_PER_ROUND_INITIAL + MOVES_PER_ROUND_MULTIPLIER * round;
            roundText.text = round.ToString();
        }
        else
        {
            movesCounter++;
        }
    }

    public void ButtonPress(ClassicGameButton button)
    {
        // Presses that arrive after GameOver or during a pause are ignored.
        if (!gameRunning || activePlayers.Count == 0)
        {
            return;
        }

        ClassicGameButtonsColumn buttonsColumn = buttonColumns[currentColIndex];
        buttonsColumn.Unselect();

        ClassicGamePlayer player = activePlayers[currentPlayerIndex];
        // The player pressed a button before lifting the one they were asked to release.
        if (player.buttonToRelease != null)
        {
            // PlayerOut returns true once the game is over, so no further move is made; otherwise
            // the move goes to whichever player is now current.
            if (!PlayerOut(player, PLAYER_OUT_TYPE.NOT_RELEASED_DISABLED_BUTTON))
            {
                NextMove();
            }
            return;
        }

        if (button.col != currentColIndex)
        {
            if (!PlayerOut(player, PLAYER_OUT_TYPE.WRONG_COLOR_HIT))
            {
                NextMove();
            }
            return;
        }

        audioManager.PlaySFX(pop);

        buttonsColumn.Press(button.row);

        // Stops the flash and leaves the ball in the column color, which marks that ball as used.
        AnimationStop();

        // The button goes into the slot of the current ball before NextBall moves on. With
        // maxTouches 3, the button pressed on ball 0 is released on that player's fourth turn,
        // when their ball is back at 0.
        player.SetCurrentButton(button);
        player.NextBall();
        NextPlayer();
        NextMove();
    }

    /// <summary>
    /// Handles a finger lifted from a button. Lifting the button the game asked for only clears the
    /// request. Lifting a button that any active player still holds puts that player out. Lifting
    /// any other button does nothing.
    /// </summary>
    public void ButtonRelease(ClassicGameButton button)
    {
        if (!gameRunning || activePlayers.Count == 0)
        {
            return;
        }

        ClassicGamePlayer player = activePlayers[currentPlayerIndex];

        if (player.buttonToRelease == button)
        {
            player.buttonToRelease = null;
            return;
        }

        foreach (ClassicGamePlayer p in activePlayers)
        {
            foreach (ClassicGameButton b in p.buttons)
            {
                if (b == button)
                {
                    // Only the current player's going out stops the current move. Another player's
                    // going out leaves the column selected and the flash running.
                    if (p == player)
                    {
                        ClassicGameButtonsColumn buttonsColumn = buttonColumns[currentColIndex];
                        buttonsColumn.Unselect();
                        if (!PlayerOut(player, PLAYER_OUT_TYPE.RELEASED_ACTIVE_BUTTON))
                        {
                            NextMove();
                        }
                    }
                    else
                    {
                        PlayerOut(p, PLAYER_OUT_TYPE.RELEASED_ACTIVE_BUTTON);
                    }
                    // PlayerOut may have removed an entry from activePlayers, so the loop must not
                    // go on iterating that list.
                    return;
                }
            }
        }
    }

    private void NextPlayer()
    {
        ++currentPlayerIndex;
        if (currentPlayerIndex == activePlayers.Count)
        {
            currentPlayerIndex = 0;
        }
    }

    /// <summary>
    /// Returns true only when the player put out was the last one in activePlayers and the game has
    /// ended. With an empty list, nothing happens.
    /// </summary>
    private bool PlayerOut(ClassicGamePlayer player, PLAYER_OUT_TYPE type)
    {
        int n = activePlayers.Count;
        if (n >= 1)
        {
            // Only the current player's ball is flashing; another player's going out leaves it.
            int index = activePlayers.IndexOf(player);
            if (index == currentPlayerIndex)
            {
                AnimationStop();
            }
            audioManager.PlaySFX(beep);
            // Frees every button the player held in its column, then empties the slots, resets the
            // balls and hides the panel.
            player.PlayerOut(buttonColumns);
            player.Clear();
            player.panel.SetActive(false);
            if (n == 1)
            {
                // The one remaining entry's name is stored as the winner's name.
                lastWinnerName = activePlayers[0].playerName.text;
                activePlayers.Clear();
                GameOver(type);
                return true;
            }
            else
            {
                activePlayers.Remove(player);
                // A player before the current one shifts the current one down a place.
                if (index < currentPlayerIndex)
                {
                    --currentPlayerIndex;
                }
                // If the removed player was last in turn order, the turn wraps to the start. With
                // 3 players and current index 2, removing index 2 leaves 2 players, and the index
                // becomes 0.
                if (currentPlayerIndex == activePlayers.Count)
                {
                    currentPlayerIndex = 0;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Switches off input, stores the rounds reached and the cause of the ending for
    /// ClassicGameOver, and opens the game-over panel.
    /// </summary>
    private void GameOver(PLAYER_OUT_TYPE type)
    {
        canvasGroup.interactable = gameRunning = false;

        lastRoundsPassed = round;
        lastPlayerOutType = type;

        screenManager.OpenPanel(gameOverPanelAnim);
    }

    private void AnimationStart(Image img, Color color)
    {
        // Takes the smallest id not in use. An id is freed only when its coroutine ends, so a
        // flash that is still finishing keeps its id apart from a new one.
        int id = 0;
        while (animInstances.ContainsKey(id))
        {
            ++id;
        }
        animInstances.Add(id, 1);
        StartCoroutine(Fade(img, color, id));
    }

    private void AnimationStop(bool resetColor = false)
    {
        // The keys are copied to a list first so the entries can be written while looping. Every
        // running flash is flagged, not only the newest one.
        List<int> keys = new List<int>(animInstances.Keys);
        foreach (int key in keys)
        {
            animInstances[key] = resetColor ? -1 : 0;
        }
    }

    /// <summary>
    /// The stop flag is read only between whole cycles, each a pause of FADE_COLOR_STAY_DELAY
    /// followed by alpha steps of FADE_STEP from 1 down toward FADE_MIN and back, FADE_STEP_DELAY
    /// apart. A stopped ball therefore finishes its current cycle before taking its final color.
    /// </summary>
    private System.Collections.IEnumerator Fade(Image img, Color color, int id)
    {
        img.color = color;
        while (animInstances[id] == 1)
        {
            yield return new WaitForSeconds(FADE_COLOR_STAY_DELAY);
            for (float i = 1f; i >= FADE_MIN; i -= FADE_STEP)
            {
                color.a = i;
                img.color = color;
                yield return new WaitForSeconds(FADE_STEP_DELAY);
            }
            for (float i = FADE_MIN; i <= 1f; i += FADE_STEP)
            {
                color.a = i;
                img.color = color;
                yield return new WaitForSeconds(FADE_STEP_DELAY);
            }
            yield return null;
        }
        img.color = animInstances[id] == -1 ? defScoreColor : color;
        animInstances.Remove(id);
        yield return null;
    }
}
