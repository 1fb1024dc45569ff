/*
 * Holds the game's settings in one lazily created instance, loaded from PlayerPrefs on creation
 * with defaults for absent keys. The three switches are packed into one integer as bits 1, 2 and
 * 4, and every other setting has its own key. Save writes only the switches and volume levels.
 * Classic-game settings, tap difficulty and player names each have their own save method, so a
 * changed field is stored only when its matching method is called.
 */
using UnityEngine;

public class Options
{
	private const string OPTIONS_BOOL_KEY = "options_bool";
	private const string MUSIC_LEVEL_KEY = "music_level";
	private const string SFX_LEVEL_KEY = "sfx_level";
	private const string TAP_ON_SPEED_DIFFICULTY = "tap_difficulty";
	private const string CLASSIC_GAME_PLAYERS = "classic_players";
	private const string CLASSIC_GAME_TOUCH = "classic_touch";
	private const string PLAYER1_NAME = "player1_name";
	private const string PLAYER2_NAME = "player2_name";
	private const string PLAYER3_NAME = "player3_name";

	public const string PLAYER1_NAME_DEFAULT = "Player1";
	public const string PLAYER2_NAME_DEFAULT = "Player2";
	public const string PLAYER3_NAME_DEFAULT = "Player3";

	private static Options instance;	
	public bool enable_music;
	public bool enable_sfx;
	public bool enable_vibration;
	public float music_level;
	public float sfx_level;
	public int tap_on_speed_difficulty;
	public int classic_game_players;
	public int classic_game_touch;
	public string[] players_names = new string[3];


	/// <summary>
	/// The constructor sets instance before loading, which is how GetInstance gets the object. It
	/// is private, so creation goes only through GetInstance.
	/// </summary>
	private Options()
	{
		instance = this;
		Load ();
	}


	public static Options GetInstance()
	{
		if (instance == null) 
		{
			new Options ();
		}

		return instance;
	}


	public void Load()
	{
		// The default 255 has all bits set, so with nothing stored every switch starts on. For
		// example, a stored 5 turns music and vibration on and sfx off.
		int temp = PlayerPrefs.GetInt (OPTIONS_BOOL_KEY, 255);

		enable_music = (temp & 1) > 0;
		enable_sfx = (temp & 2) > 0;
		enable_vibration = (temp & 4) > 0;

		music_level = PlayerPrefs.GetFloat (MUSIC_LEVEL_KEY, 1.0f);
		sfx_level = PlayerPrefs.GetFloat (SFX_LEVEL_KEY, 1.0f);
		tap_on_speed_difficulty = PlayerPrefs.GetInt (TAP_ON_SPEED_DIFFICULTY, 2);
		classic_game_players = PlayerPrefs.GetInt (CLASSIC_GAME_PLAYERS, 1);
		classic_game_touch = PlayerPrefs.GetInt (CLASSIC_GAME_TOUCH, 2);

		players_names[0] = PlayerPrefs.GetString (PLAYER1_NAME, PLAYER1_NAME_DEFAULT);
		players_names[1] = PlayerPrefs.GetString (PLAYER2_NAME, PLAYER2_NAME_DEFAULT);
		players_names[2] = PlayerPrefs.GetString (PLAYER3_NAME, PLAYER3_NAME_DEFAULT);
	}


	public void Save()
	{
		// Rebuilds the packed value that Load reads; for example, music and sfx on with vibration
		// off gives 3.
		int merged_bool = (enable_music ? 1 : 0)
		                  | (enable_sfx ? 2 : 0)
		                  | (enable_vibration ? 4 : 0);

		PlayerPrefs.SetInt (OPTIONS_BOOL_KEY, merged_bool);

		PlayerPrefs.SetFloat (MUSIC_LEVEL_KEY, music_level);
		PlayerPrefs.SetFloat (SFX_LEVEL_KEY, sfx_level);

		PlayerPrefs.Save ();
	}


	public void SaveTapOnSpeed()
	{
		PlayerPrefs.SetInt (TAP_ON_SPEED_DIFFICULTY, tap_on_speed_difficulty);
		PlayerPrefs.Save ();
	}


	public void SaveClassicGame()
	{
		PlayerPrefs.SetInt (CLASSIC_GAME_PLAYERS, classic_game_players);
		PlayerPrefs.SetInt (CLASSIC_GAME_TOUCH, classic_game_touch);
		PlayerPrefs.Save ();
	}


	public void SavePlayersNames()
	{
		PlayerPrefs.SetString (PLAYER1_NAME, players_names[0]);
		PlayerPrefs.SetString (PLAYER2_NAME, players_names[1]);
		PlayerPrefs.SetString (PLAYER3_NAME, players_names[2]);
		PlayerPrefs.Save ();
	}
}
