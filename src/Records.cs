/*
 * Singleton store for high scores in PlayerPrefs: a descending table of five tap scores saved as
 * one '+'-joined string, and one classic level int. It loads on the first GetInstance; nothing is
 * saved until SaveTap or SaveClassic is called.
 */
using UnityEngine;
using System;

public class Records {
	private const string RECORDS_TAP = "records_tap";
	private const string RECORDS_CLASSIC = "records_classic";

	public const int TAP_RECORD_TABLE_SIZE = 5;
	private readonly char[] TAP_RECORD_SEPARATOR = new char[]{'+'};

	private Records() {
		instance = this;
		Load ();
	}

	private static Records instance = null;

	public static Records GetInstance() {
		if (instance == null) {
			// The constructor sets instance itself, so the new object is not stored here.
			new Records();
		}

		return instance;
	}

	private void Load() {
		LoadTap ();
		LoadClassic ();
	}

	public static int [] tap_table;
	public int classic_level;

	public void LoadTap() {
		tap_table = new int[TAP_RECORD_TABLE_SIZE];
		string records = PlayerPrefs.GetString (RECORDS_TAP);
		if (records.Length == 0) {
			ResetTable();
		}
		else {
			// With a limit of 5, any extra separators stay in the last piece, so "5+4+3+2+1+0"
			// leaves "1+0" at index 4, which fails to parse and is reset to 0. Fewer than 5 pieces
			// reset the whole table.
			string[] splitResult = records.Split(TAP_RECORD_SEPARATOR, TAP_RECORD_TABLE_SIZE);
			if (splitResult.Length != TAP_RECORD_TABLE_SIZE) {
				ResetTable();
			}
			else {
				int i = 0;
				foreach (string str in splitResult) {
					int t;
					if (!Int32.TryParse(str, out t)) {
						// Keeps the values parsed before the bad one and zeroes from index i on.
						ResetTable(i);
						return;
					}
					else {
						tap_table[i] = t;
					}
					i++;
				}
			}
		}
	}

	public void LoadClassic() {
		classic_level = PlayerPrefs.GetInt (RECORDS_CLASSIC, 0);
	}

	/// <summary>
	/// Zeroes from i to the end; the default of 0 clears the whole table.
	/// </summary>
	private void ResetTable(int i = 0) {
		for (; i < TAP_RECORD_TABLE_SIZE; i++) {
			tap_table[i] = 0;
		}
	}

	public void SaveTap() {
		string str = string.Empty;

		foreach (int rec in tap_table) {
			str += rec.ToString() + TAP_RECORD_SEPARATOR[0];
		}

		// Drops the trailing separator, e.g. {9,7,0,0,0} becomes "9+7+0+0+0".
		str = str.Substring (0, str.Length - 1);

		PlayerPrefs.SetString (RECORDS_TAP, str);
		PlayerPrefs.Save ();
	}

	public void SaveClassic() {
		PlayerPrefs.SetInt (RECORDS_CLASSIC, classic_level);
		PlayerPrefs.Save ();
	}

	public bool IsRecordsEmpty() {
		// Relies on descending order: a zero top entry means no score above zero.
		return tap_table [0] == 0;
	}

	/// <summary>
	/// Returns the 1-based place, or 6 if the score doesn't qualify, walking up from the lowest
	/// entry. Example: table {50,40,30,20,10} and score 35 pass 10, 20 and 30, then stop at 40 and
	/// return 3. A tie places below the existing entry.
	/// </summary>
	public int TapIsRecord(int score) {
		int place = TAP_RECORD_TABLE_SIZE + 1;
		for (int i = TAP_RECORD_TABLE_SIZE - 1; i >= 0; i--) {
			if (score <= tap_table[i]) {
				return place;
			}

			place--;
		}

		return place;
	}

	/// <summary>
	/// Takes the place from TapIsRecord; 6 is ignored. Example: inserting 35 at place 3 moves 30
	/// and 20 down one slot and drops 10. It does not save.
	/// </summary>
	public void TapRecodTableInsert(int score, int place) {
		place--;
		if (place < TAP_RECORD_TABLE_SIZE) {
			for (int i = TAP_RECORD_TABLE_SIZE - 1; i > place; i--) {
				tap_table[i] = tap_table[i - 1];
			}

			tap_table[place] = score;
		}
	}
}
