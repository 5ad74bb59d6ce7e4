using System;
using UnityEngine;
using BPUtils;

/// <summary>
/// Saved progress and settings, kept in PlayerPrefs under PrefKey's names.
/// </summary>
public static class PrefManager
{
	// The lives of a fresh start: what CurrentLife reads while none are saved.
	const int StartLife = 6;

	public static void SetBool (PrefKey key, bool value) { SetInt (key, value ? 1 : 0); }
	public static bool GetBool (PrefKey key, bool defaultValue) { return GetInt (key, defaultValue ? 1 : 0) == 1; }
	public static void SetInt (PrefKey key, int value) { PlayerPrefs.SetInt (key.ToString (), value); }
	public static int GetInt (PrefKey key, int defaultValue) { return PlayerPrefs.GetInt (key.ToString (), defaultValue); }
	public static void SetFloat (PrefKey key, float value) { PlayerPrefs.SetFloat (key.ToString (), value); }
	public static void SetString (PrefKey key, string value) { PlayerPrefs.SetString (key.ToString (), value); }

	/// <summary>
	/// Dates are kept as milliseconds since Jan1St1970, so an unset date reads Jan1St1970.
	/// </summary>
	public static void SetDate (PrefKey key, DateTime date) { PlayerPrefs.SetString (key.ToString (), DateUtils.DateTimeToMillis (date).ToString ()); }
	public static DateTime GetDate (PrefKey key) { return DateUtils.Jan1St1970.AddMilliseconds (long.Parse (PlayerPrefs.GetString (key.ToString (), "0"))); }

	public static int GetCurrentLevel () { return GetInt (PrefKey.CurrentLevel, 1); }
	public static void SaveCurrentLevel (int level) { SetInt (PrefKey.CurrentLevel, level); }
	public static int CurrentLife () { return GetInt (PrefKey.CurrentLife, StartLife); }
	public static void SaveCurrentLife (int life) { SetInt (PrefKey.CurrentLife, life); }
	public static void ResetLife () { SaveCurrentLife (StartLife); }
	public static int CurrentCoin () { return GetInt (PrefKey.CurrentCoin, 0); }
	public static void SaveCurrentCoin (int coin) { SetInt (PrefKey.CurrentCoin, coin); }
	public static int CurrentScore () { return GetInt (PrefKey.CurrentScore, 0); }
	public static void SaveCurrentScore (int score) { SetInt (PrefKey.CurrentScore, score); }
	public static int GetCurrentCheckPoint () { return GetInt (PrefKey.CurrentCheckPoint, 1); }
	public static void SaveCurrentCheckPoint (int checkPoint) { SetInt (PrefKey.CurrentCheckPoint, checkPoint); }

	/// <summary>
	/// A won level carries the player's state into the next one; Player applies it in its Awake.
	/// </summary>
	public static void SavePlayerState (Player player) { SetInt (PrefKey.PlayerState, player.state); }

	/// <summary>
	/// A new game or a checkpoint reset starts the player afresh; a restart keeps the saved state.
	/// </summary>
	public static void StartingState (bool afresh)
	{
		if (afresh) {
			SetInt (PrefKey.PlayerState, 0);
		}
	}
}
