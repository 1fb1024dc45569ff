/*
 * Runs the tap-on-speed mode. On a timer, Update lights a random dark button in its color, or now
 * and then turns it black with a bomb, and the player taps lit buttons to darken them again.
 * Buttons move between disabledButtons (dark) and blackButtons, and any game button in neither
 * list is lit. A tick that finds no dark button ends the game, and so does tapping a dark or black
 * button. OnEnable builds the button list and wires the clicks before Restart; GameOver stores the
 * score and the cause for TapOnSpeedGameOver.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class TapOnSpeedGameplay : MonoBehaviour, IGameplay
{
    public enum GAME_OVER_TYPE
    {
        NO_PLACE_LEFT,
        BLACK_BUTTON_PRESSED,
        DISABLED_BUTTON_PRESSED,
        UNKNOWN
    };

    /// <summary>
    /// The starting interval is 0.5 - difficulty / 4 * 0.1 s, so difficulty 2 gives 0.45 s. Each
    /// hit multiplies the interval by 0.97 and adds round((1 + difficulty) * 20 * hits * 0.05),
    /// which works out to (1 + difficulty) * hits. At difficulty 0, the third hit adds 3.
    /// </summary>
    public const int maxDifficulty = 4;
    public const float defaultTimeStep = 0.5f;
    public const float difficultyTimeMult = 0.1f;
    public const float difficultyScoreMult = 20f;
    public const float stepTimeMult = 0.97f;
    public const float stepScoreMult = 0.05f;

    public const int maxBlackButtons = 4;
    /// <summary>
    /// A tick turns its button black when Random.Range(0, 10) equals blackButtonProbValue (5), a 1
    /// in 10 chance, as long as fewer than 4 are black. A tick that lights a button frees the
    /// oldest black one when Random.Range(0, 4) equals 2, a 1 in 4 chance.
    /// </summary>
    public const int blackButtonsProbability = 10;
    public const int blackButtonsRemoveProbability = 4;
    private const int vibrationTime = 30;

    public Button[] buttons;
    public Text scoreText;
    public ScreenManager screenManager;
    public Animator gameOverPanelAnim;
    public CanvasGroup canvasGroup;
    public Image recordTableImage;
    public Text recordTableText;
    public AudioManager audioManager;
    public AudioSource pop;
    public AudioSource beep;
    public GameObject bomb;
    /// <summary>
    /// The selector screen sets difficulty, and TapOnSpeedGameOver reads lastScore.
    /// </summary>
    public static int difficulty = 0;
    public static int lastScore = 0;

    private List<GameButton> blackButtons = new List<GameButton>();
    private List<GameButton> gameButtons = new List<GameButton>();
    private List<GameButton> disabledButtons = new List<GameButton>();
    private GameColors gameColors;
    private float timeStep;
    private float t;
    private int stepCounter;
    private bool gameRunning;
    private int score;
    private int blackButtonProbValue;
    private int blackButtonRemoveProbValue;

    private Records records;
    private Options options;
    private bool hasVibrator;

    public static GAME_OVER_TYPE lastGameOverType = GAME_OVER_TYPE.UNKNOWN;

    private void OnEnable()
    {
        gameColors = GameColors.GetInstance();
        options = Options.GetInstance();
        int i = 0;
        gameButtons.Clear();

        foreach (Button b in buttons)
        {
            // Buttons take colors in groups of four: buttons 0 to 3 use color 0, and buttons 4 to
            // 7 use color 1. buttonColors needs an entry for each group. The index counts buttons
            // without an Image too.
            int j = i / 4;
            Color color = gameColors.buttonColors[j];
            Color disabledColor = gameColors.buttonColorsDisabled[j];
            Image image = b.GetComponent<Image>();
            if (image != null)
            {
                GameButton gameBtn = new GameButton()
                {
                    button = b,
                    color = color,
                    disabledColor = disabledColor,
                    image = image
                };
                gameButtons.Add(gameBtn);
                // Clearing the old listeners keeps a second enable from adding a second handler.
                // gameBtn is declared inside the loop, so each lambda captures its own button.
                b.onClick.RemoveAllListeners();
                b.onClick.AddListener(() =>
                {
                    GameButtonClick(gameBtn);
                });
            }
            ++i;
        }

        blackButtonProbValue = 5;
        blackButtonRemoveProbValue = 2;

        audioManager.MusicEnabled(false);

        hasVibrator = Vibration.HasVibrator();

        Restart();
    }

    private void Update()
    {
        if (gameRunning)
        {
            // Nothing counts down while paused or after the game is over, because gameRunning is
            // false then.
            t -= Time.deltaTime;
            if (t <= 0f)
            {
                int disabledButtonsLen = disabledButtons.Count;
                if (disabledButtonsLen == 0)
                {
                    GameOver(GAME_OVER_TYPE.NO_PLACE_LEFT);
                    return;
                }
                t = timeStep;
                GameButton rndButton = disabledButtons[UnityEngine.Random.Range(0, disabledButtonsLen)];
                int blackButtonsLen = blackButtons.Count;
                // Turning a button black returns at once, so that tick neither lights a button nor
                // frees a black one.
                if (blackButtonsLen < maxBlackButtons && UnityEngine.Random.Range(0, blackButtonsProbability) == blackButtonProbValue)
                {
                    blackButtons.Add(rndButton);
                    disabledButtons.Remove(rndButton);
                    rndButton.image.color = Color.black;
                    GameObject bombClone = Instantiate(bomb);
                    bombClone.transform.SetParent(rndButton.image.rectTransform);
                    bombClone.transform.localPosition = Vector3.zero;
                    bombClone.transform.localScale = Vector3.one;
                    return;
                }
                disabledButtons.Remove(rndButton);
                rndButton.SetEnabledColor();
                if (blackButtonsLen > 0 && UnityEngine.Random.Range(0, blackButtonsRemoveProbability) == blackButtonRemoveProbValue)
                {
                    // The oldest black button goes back to dark, and every child under its image
                    // is destroyed, which removes the bomb.
                    GameButton obj = blackButtons[0];
                    obj.SetDisabledColor();
                    blackButtons.Remove(obj);
                    disabledButtons.Add(obj);
                    for (int i = obj.image.rectTransform.childCount - 1; i >= 0; --i)
                    {
                        Destroy(obj.image.rectTransform.GetChild(i).gameObject);
                    }
                }
            }
        }
    }

    private void GameButtonClick(GameButton gameBtn)
    {
        if (!gameRunning)
        {
            return;
        }

        // The vibration comes before the checks, so a losing tap vibrates too.
        if (options.enable_vibration && hasVibrator)
        {
            Vibration.Vibrate(vibrationTime);
        }

        if (disabledButtons.Contains(gameBtn))
        {
            audioManager.PlaySFX(beep);
            GameOver(GAME_OVER_TYPE.DISABLED_BUTTON_PRESSED);
            return;
        }

        if (blackButtons.Contains(gameBtn))
        {
            audioManager.PlaySFX(beep);
            GameOver(GAME_OVER_TYPE.BLACK_BUTTON_PRESSED);
            return;
        }

        audioManager.PlaySFX(pop);

        // The lit button goes back to the dark list, which makes room for later ticks.
        disabledButtons.Add(gameBtn);
        gameBtn.SetDisabledColor();
        stepCounter++;
        timeStep *= stepTimeMult;
        score += Mathf.RoundToInt((1 + difficulty) * difficultyScoreMult * stepCounter * stepScoreMult);
        scoreText.text = score.ToString();
        // Shows during play the place in the record table the score would reach so far.
        int recordTableID = records.TapIsRecord(score);
        if (recordTableID <= Records.TAP_RECORD_TABLE_SIZE)
        {
            recordTableText.text = recordTableID.ToString();
            recordTableImage.fillAmount = 0.2f * (Records.TAP_RECORD_TABLE_SIZE - recordTableID + 1);
        }
    }

    private void GameOver(GAME_OVER_TYPE type)
    {
        canvasGroup.interactable = gameRunning = false;

        lastScore = score;
        lastGameOverType = type;

        screenManager.OpenPanel(gameOverPanelAnim);
    }

    public void Pause()
    {
        canvasGroup.interactable = gameRunning = false;
        audioManager.MusicEnabled(true);
    }

    public void Resume()
    {
        canvasGroup.interactable = gameRunning = true;
        audioManager.MusicEnabled(false);
    }

    public void PauseResume()
    {
        // Flips between paused and running, with the music playing only while paused.
        gameRunning = !gameRunning;
        canvasGroup.interactable = gameRunning;
        audioManager.MusicEnabled(!gameRunning);
    }

    public void Restart()
    {
        // Clears the board: every button turns dark, every child under each button's image is
        // destroyed, and all buttons are put in the dark list.
        gameRunning = false;
        foreach (GameButton b in gameButtons)
        {
            b.SetDisabledColor();
            for (int i = b.image.rectTransform.childCount - 1; i >= 0; --i)
            {
                Destroy(b.image.rectTransform.GetChild(i).gameObject);
            }
        }
        disabledButtons.Clear();
        disabledButtons.AddRange(gameButtons);
        blackButtons.Clear();
        score = stepCounter = 0;
        timeStep = defaultTimeStep - (float)difficulty / maxDifficulty * difficultyTimeMult;
        t = timeStep;
        scoreText.text = "0";
        // GameButtonClick uses records to show the live record place, so it must be fetched before
        // input is switched on.
        records = Records.GetInstance();
        recordTableImage.fillAmount = 0f;
        recordTableText.text = string.Empty;
        canvasGroup.interactable = gameRunning = true;
    }
}
