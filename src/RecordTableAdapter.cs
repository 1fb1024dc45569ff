/*
 * Each time it is enabled, writes the tap records and the classic level from Records into Text
 * fields. If the number of Texts differs from the tap table length, the tap Texts are left as they
 * are.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordTableAdapter : MonoBehaviour {
	public Text[] tap_records;
	public Text classicRecord;

	private Records records;

	private void OnEnable() {
		// Must come before reading tap_table, which is static and filled only when the Records
		// constructor runs.
		records = Records.GetInstance();
		if (tap_records.Length == Records.tap_table.Length) {
			int i = 0;
			foreach (Text t in tap_records) {
				t.text = Records.tap_table[i].ToString();
				i++;
			}
		} else {
			Debug.LogError("Tap record table and text array should be equal length");
		}

		classicRecord.text = records.classic_level.ToString();
	}
}
