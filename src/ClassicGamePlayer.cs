/*
 * Holds one player's panel, name and row of balls, plus the buttons that player is holding, with
 * one slot per ball and maxTouches slots in all. ClassicGameGameplay stores a pressed button in
 * the current slot and moves to the next ball. On the player's next turn, it frees whatever sits
 * in the new current slot, so each button stays held for maxTouches turns.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ClassicGamePlayer
{
    public GameObject panel;
    public Text playerName;
    public Image[] balls;

    [HideInInspector]
    public ClassicGameButton[] buttons;
    [HideInInspector]
    public int currentBall;
    [HideInInspector]
    public ClassicGameButton buttonToRelease;

    public readonly Color defColor = new Color(0.9216f, 0.9255f, 0.9255f);
    
    public void Clear()
    {
        // The slot count is read from maxTouches at the moment of clearing. balls needs at least
        // that many entries, because currentBall indexes both arrays.
        buttons = new ClassicGameButton[ClassicGameGameplay.maxTouches];
        currentBall = 0;
        if (balls != null)
        {
            foreach (Image i in balls)
            {
                i.color = defColor;
            }
        }
    }

    public void SetCurrentButton(ClassicGameButton btn)
    {
        buttons[currentBall] = btn;
    }

    public void UnsetCurrentButton(ClassicGameButtonsColumn[] cols)
    {
        // If the slot array no longer matches maxTouches, or was never created, nothing is
        // released and buttonToRelease keeps its old value.
        if (ClassicGameGameplay.maxTouches > 0 &&
            buttons != null &&
            buttons.Length == ClassicGameGameplay.maxTouches
        )
        {
            // This is set even when the slot is empty, which clears an earlier request to release.
            buttonToRelease = buttons[currentBall];
            if (buttonToRelease != null)
            {
                cols[buttonToRelease.col].Release(buttonToRelease.row);
                buttons[currentBall] = null;
                // The ball goes back to the default color, showing that the slot is free again.
                balls[currentBall].color = defColor;
            }
        }
    }

    public void PlayerOut(ClassicGameButtonsColumn[] cols)
    {
        if (ClassicGameGameplay.maxTouches > 0 &&
            buttons != null &&
            buttons.Length == ClassicGameGameplay.maxTouches)
        {
            foreach (ClassicGameButton b in buttons)
            {
                if (b != null)
                {
                    cols[b.col].Release(b.row);
                    // IndexOf finds the first slot holding this button, and that slot is emptied.
                    buttons[System.Array.IndexOf(buttons, b)] = null;
                }
            }
        }
    }

    public Image GetCurrentBall()
    {
        return balls[currentBall];
    }

    /// <summary>
    /// Wraps around at maxTouches; with 3, the ball goes 0, 1, 2, 0.
    /// </summary>
    public int NextBall()
    {
        if ((currentBall + 1) >= ClassicGameGameplay.maxTouches)
        {
            currentBall = 0;
        }
        else
        {
            currentBall += 1;
        }
        return currentBall;
    }
}
