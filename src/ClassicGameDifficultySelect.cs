/*
 * Drives the classic-mode setup screen. On start it loads the saved player and touch counts into
 * the toggles and into static fields of ClassicGameGameplay. Toggle handlers then update those
 * fields, and Save writes them back through Options. The player count limits which touch toggles
 * can be used, and choosing more players can clamp a higher touch count down.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassicGameDifficultySelect : MonoBehaviour 
{
	public ToggleGroup playesGroup;
	public ToggleGroup touchesGroup;
	public Toggle[] playesToggles;
	public Toggle[] touchesToggle;
	private Options options;


	void Start () 
	{
		options = Options.GetInstance ();

		playesGroup.SetAllTogglesOff ();
		touchesGroup.SetAllTogglesOff ();

		// The player toggle index is players minus one, and a stored 0 or lower resets to one
		// player. A count past the end of the array selects no toggle but is still passed on
		// unchanged.
		int playesIndex = options.classic_game_players - 1;

		if (playesToggles.Length > playesIndex) 
		{
			if (playesIndex < 0) 
			{
				options.classic_game_players = 1;
				playesIndex = 0;
			}

			playesToggles [playesIndex].isOn = true;
		}


		// Touch toggles start at 2 touches, so index 0 means 2 and, for example, 4 touches selects
		// index 2.
		int touchesIndex = options.classic_game_touch - 2;

		if (touchesToggle.Length > touchesIndex) 
		{
			if (touchesIndex < 0) 
			{
				options.classic_game_touch = 2;
				touchesIndex = 0;
			}

			touchesToggle [touchesIndex].isOn = true;
		}

		ClassicGameGameplay.playesCount = options.classic_game_players;
		ClassicGameGameplay.maxTouches = options.classic_game_touch;

		ApplyPlayerCount (ClassicGameGameplay.playesCount);
	}


	public void SetPlayesCount(int value)
	{
		if (ClassicGameGameplay.playesCount != value) 
		{
			ClassicGameGameplay.playesCount = value;
			ApplyPlayerCount (value);
		}
	}


	private void ApplyPlayerCount(int value)
	{
		// Toggle 0 (2 touches) is never disabled. Any player count other than 1 to 3 leaves the
		// toggles as they are.
		switch (value) 
		{
		case 1:
			touchesToggle [1].interactable = true;
			touchesToggle [2].interactable = true;
			touchesToggle [3].interactable = true;
			break;

		case 2:
			touchesToggle [1].interactable = true;
			touchesToggle [2].interactable = true;
			touchesToggle [3].interactable = false;

			// With two players the limit is 4 touches; turning on the 4-touch toggle keeps the UI
			// in step with the clamped value.
			if (ClassicGameGameplay.maxTouches > 4) 
			{
				ClassicGameGameplay.maxTouches = 4;
				touchesToggle [2].isOn = true;
			}

			break;

		case 3:
			touchesToggle [1].interactable = true;
			touchesToggle [2].interactable = false;
			touchesToggle [3].interactable = false;

			if (ClassicGameGameplay.maxTouches > 3) 
			{
				ClassicGameGameplay.maxTouches = 3;
				touchesToggle [1].isOn = true;
			}

			break;
		}
	}


	public void SetMaxTouches(int value)
	{
		ClassicGameGameplay.maxTouches = value;
	}


	public void Save()
	{
		options.classic_game_players = ClassicGameGameplay.playesCount;
		options.classic_game_touch = ClassicGameGameplay.maxTouches;
		options.SaveClassicGame ();
	}
}
