/*
 * Fetches the Records singleton on Start, so the scores load from PlayerPrefs if they haven't been
 * loaded already.
 */
using UnityEngine;

public class RecordsAdapter : MonoBehaviour {
	private Records records;

	private void Start() {
		records = Records.GetInstance ();
	}
}
