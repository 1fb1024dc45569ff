/*
 * Fills the classic-mode game-over panel each time it is enabled, from the static results
 * ClassicGameGameplay left behind: the rounds reached, the winner's name when more than one player
 * took part, and a text chosen by how the game ended. It also saves a higher round count as the
 * classic record, and it plays the record celebration only when an earlier record above zero
 * existed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassicGameOver : GameOver
{
    public Text roundsPassedText;
    public Text newRecordText;
    public GameObject winnerBlock;
    public Text winnerText;
    public Text typeText;
    public StringsArray typeTextArray;
    private Records records;

    void OnEnable()
    {
        records = Records.GetInstance();

        roundsPassedText.text = ClassicGameGameplay.lastRoundsPassed.ToString();

        slapstick.SetActive(false);

        if (ClassicGameGameplay.playesCount > 1)
        {
            winnerBlock.SetActive(true);
            winnerText.text = ClassicGameGameplay.lastWinnerName;
        }
        else
        {
            winnerBlock.SetActive(false);
        }

        int lastPlayerOutTypeInt = (int)ClassicGameGameplay.lastPlayerOutType;
        int textTypesLen = typeTextArray.strings.Length;
        // A type value past the end of the text array uses the last text. For example, UNKNOWN (3)
        // with three strings picks index 2.
        typeText.text = typeTextArray.strings[
            lastPlayerOutTypeInt >= textTypesLen ? textTypesLen - 1 : lastPlayerOutTypeInt 
        ];

        if (records.classic_level < ClassicGameGameplay.lastRoundsPassed)
        {
            // A first record, where the stored value is 0, is saved without the new-record text or
            // the celebration.
            if (records.classic_level > 0)
            {
                newRecordText.enabled = true;
                RecordAction();
            }
            else
            {
                newRecordText.enabled = false;
            }

            records.classic_level = ClassicGameGameplay.lastRoundsPassed;
            records.SaveClassic();
        }
        else
        {
            newRecordText.enabled = false;
        }
    }
}
