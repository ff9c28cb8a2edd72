/*
 * Persists progress in PlayerPrefs. Load reads stage, currency, tap level and per-turret levels
 * with defaults, measures the time since the last save, and then raises LoadSettings so
 * subscribers copy the values in. Save first raises SaveSettings so subscribers fill the fields,
 * then writes them along with the current time.
 */
using UnityEngine;
using System;

public delegate void GameSettingsEvent();

public static class GameSettings {

	public static GameSettingsEvent LoadSettings;
	public static GameSettingsEvent SaveSettings;

	public static int stage;
	public static int currency_amount;
	public static int tap_level;
	public static int[] turret_levels;

	public static TimeSpan save_time_delta;

	public static void Load() {

		stage = PlayerPrefs.GetInt( "stage", 1 );
		currency_amount = PlayerPrefs.GetInt( "currency", 0 );
		tap_level = PlayerPrefs.GetInt( "tap_level", 1 );

		// There is one key per turret index, such as "turret_level_0", and turrets with no saved
		// key default to level 0.
		int total_turret_count = AutoTurret.TurretCount;
		turret_levels = new int[total_turret_count];
		for(int i = 0; i < total_turret_count; i++) {
			turret_levels[i] = PlayerPrefs.GetInt( "turret_level_" + i, 0 );
		}

		bool timestamp_exists = false;
		if(PlayerPrefs.HasKey("save_time")) {
			string savetime_string = PlayerPrefs.GetString( "save_time" );
			long savetime_raw;
			// The save time is stored as DateTime.ToBinary text; if it is missing or fails to
			// parse, the delta is set to zero and no time away is counted.
			timestamp_exists = long.TryParse(savetime_string, out savetime_raw);
			if(timestamp_exists) {
				DateTime savetime = DateTime.FromBinary( savetime_raw );
				save_time_delta = DateTime.Now - savetime;
			}
		}
		if(!timestamp_exists) {
			save_time_delta = TimeSpan.Zero;
		}
		

		LoadSettings();
	}

	public static void Save() {

		SaveSettings();
		
		PlayerPrefs.SetInt( "stage", stage );
		PlayerPrefs.SetInt( "currency", currency_amount );
		PlayerPrefs.SetInt( "tap_level", tap_level );
		
		for(int i = 0; i < turret_levels.Length; i++) {
			PlayerPrefs.SetInt( "turret_level_" + i, turret_levels[i] );
		}

		DateTime time = DateTime.Now;
		PlayerPrefs.SetString("save_time", time.ToBinary().ToString());

	}

}
