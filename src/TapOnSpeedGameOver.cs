/*
 * Fills the tap-on-speed game-over panel from TapOnSpeedGameplay's static results and updates the
 * saved record table. Records.TapIsRecord gives the place the score would take. A place within
 * TAP_RECORD_TABLE_SIZE is shown, drawn as a fill, inserted and saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapOnSpeedGameOver : GameOver
{
    public Text scoreText;
    public Text typeText;
    public Image recordTableImage;
    public Text recordTableText;
    public Text newRecordText;
    public Text inRecordTableText;
    public StringsArray typeTextArray;
    private Records records;

    private void OnEnable()
    {
        records = Records.GetInstance();

        slapstick.SetActive(false);

        scoreText.text = TapOnSpeedGameplay.lastScore.ToString();

        int lastGameOverTypeInt = (int)TapOnSpeedGameplay.lastGameOverType;
        int textTypesLen = typeTextArray.strings.Length;
        // A type value past the end of the text array uses the last text.
        typeText.text = typeTextArray.strings[
            lastGameOverTypeInt >= textTypesLen ? textTypesLen - 1 : lastGameOverTypeInt 
        ];

        int recordTableID = records.TapIsRecord(TapOnSpeedGameplay.lastScore);

        if (recordTableID <= Records.TAP_RECORD_TABLE_SIZE)
        {
            recordTableText.text = recordTableID.ToString();
            // Place 1 fills 0.2 times TAP_RECORD_TABLE_SIZE, and each place further down takes off
            // 0.2.
            recordTableImage.fillAmount = 0.2f * (Records.TAP_RECORD_TABLE_SIZE - recordTableID + 1);
            // The table is checked before the insert, so the first score ever saved reaches place
            // 1 without the celebration.
            if (recordTableID == 1 && !records.IsRecordsEmpty())
            {
                inRecordTableText.enabled = false;
                newRecordText.enabled = true;
                RecordAction();
            }
            else
            {
                inRecordTableText.enabled = true;
                newRecordText.enabled = false;
            }
            records.TapRecodTableInsert(TapOnSpeedGameplay.lastScore, recordTableID);
            records.SaveTap();
        }
        else
        {
            inRecordTableText.enabled = false;
            newRecordText.enabled = false;
            recordTableText.text = string.Empty;
            recordTableImage.fillAmount = 0f;
        }
    }
}
