/*
 * Acts as a static hub that holds the current stage, level stats and currency, and raises
 * StartGame, EndGame and CurrencyChanged for other scripts. On Start it loads saved settings,
 * which call back into OnLoadSettings to restore stage, weapon, turret levels and currency, and
 * then begins the stage. A destroyed castle raises EndGame, and dismissing the result dialog
 * advances the stage and restarts. Settings are saved when the app loses focus or quits.
 */
using UnityEngine;

public delegate void GameMasterEvent();

public class GameMaster : MonoBehaviour {

	public static StatsCalculator.LevelStats levelStats;

    public static GameMasterEvent StartGame;
    public static GameMasterEvent Pause;
    public static GameMasterEvent Unpause;
    public static GameMasterEvent EndGame;
	public static GameMasterEvent CurrencyChanged;

	public static GameMasterEvent ClearSavedData;

    public static int stageNumber = 1;
	public bool EDITOR_CLEAR_SAVE = true;

	public static int currencyAmount = 0;

	private Castle castle;

	/// <summary>
	/// Subscriptions are made in Awake so they are in place before Start calls GameSettings.Load,
	/// whose LoadSettings event must reach OnLoadSettings.
	/// </summary>
	void Awake() {
		Castle.CastleDestroyed += OnCastleDestroyed;
        Castle.BlockDestroyed += OnBlockDestroyed;
		BountyBag.BountyBagCollected += OnBountyBagCollected;

		GameSettings.LoadSettings += OnLoadSettings;
		GameSettings.SaveSettings += OnSaveSettings;

        CastleDestroyedDialog.Dismissed += NextCastle;

        ClearSavedData += OnClearSavedData;
	}

	void Start() {
        
		// In the editor, with EDITOR_CLEAR_SAVE on, saved data is wiped before loading so play
		// starts from defaults.
		if( Application.isEditor && EDITOR_CLEAR_SAVE ) {
			PlayerPrefs.DeleteAll();
		}
		GameSettings.Load();

        RestartGame();
    }

	void RestartGame() {

        // Level stats are recomputed from stageNumber on each restart, so the stage must be set
        // before this runs.
        levelStats = StatsCalculator.GetLevelStatsByLevel( stageNumber );
        
        if(StartGame != null) {
            StartGame();
        }
		
    }

    void OnCastleDestroyed() {
        if(EndGame != null) {
            EndGame();
        }
    }

    void NextCastle() {
        stageNumber++;
        RestartGame();
    }

	/// <summary>
	/// Spends only when the balance covers the price: a price of 150 with 100 held returns false
	/// and leaves currency unchanged.
	/// </summary>
	public bool TryBuy(int price ) {
		if( price <= currencyAmount ) {
			currencyAmount -= price;
			if(CurrencyChanged != null) {
				CurrencyChanged();
			}
			return true;
		}
		return false;
	}

	void SetCurrency(int amount) {
		currencyAmount = amount;
		if(CurrencyChanged != null) {
			CurrencyChanged();
		}
	}

    void AddCurrency(int amount) {
        currencyAmount += amount;
        if(CurrencyChanged != null) {
			CurrencyChanged();
		}
    }

	void OnApplicationFocus(bool focusStatus) {
		if(!focusStatus) {
			GameSettings.Save();
		}
	}

	void OnApplicationQuit() {
		GameSettings.Save();
	}

	void OnBlockDestroyed(CastleBlock castleBlock) {

	}

	void OnBountyBagCollected( BountyBag bag ) {
        AddCurrency(bag.bountyValue);
	}

	void SpawnFarmedGold() {

		// Estimates gold for time away: with 6 bricks of 15 health (90), a turret DPS of 2 and 60
		// seconds away, damage is 120, taps is ceil(90/120) = 1, and gold is 1 times the bounty;
		// the result goes to the log.
		if(GameSettings.save_time_delta > System.TimeSpan.Zero) {
			StatsCalculator.LevelStats levelStats = StatsCalculator.GetLevelStatsByLevel(stageNumber);
			float totalHealth = levelStats.bricksCount * levelStats.bricksHealth;
			float dps = AutoTurret.GetTotalDPS();
			float totalDamage = (float)GameSettings.save_time_delta.TotalSeconds * dps;
			int taps = Mathf.CeilToInt(totalHealth / totalDamage);
			int rewardedGold = taps * levelStats.bounty;

            Debug.Log("Time past: " + GameSettings.save_time_delta.TotalSeconds + "\nTurret DPS: " + dps + "\nTurret damage over time: " + totalDamage + "\nBounty rewarded: " + rewardedGold);

		}

    }

	/// <summary>
	/// Order matters: stage and weapon are restored first, currency is then set (raising
	/// CurrencyChanged), and farmed gold is computed last from the restored stage and turret
	/// levels.
	/// </summary>
	void OnLoadSettings() {
		stageNumber = GameSettings.stage;
		PlayerTap.basicTapWeapon.Level = GameSettings.tap_level;
		PlayerTap.SwitchWeapon( PlayerTap.basicTapWeapon );

		AutoTurret.SetLevels( GameSettings.turret_levels );
		
		SetCurrency( GameSettings.currency_amount );
		SpawnFarmedGold();

	}

	/// <summary>
	/// Copies live state into the GameSettings fields, which GameSettings.Save writes right after
	/// raising this event.
	/// </summary>
	void OnSaveSettings() {
		GameSettings.stage = stageNumber;
		GameSettings.tap_level = PlayerTap.basicTapWeapon.Level;
		GameSettings.turret_levels = AutoTurret.GetLevels();
		GameSettings.currency_amount = currencyAmount;
	}

    /// <summary>
    /// Wipes saved prefs, reloads the defaults through the normal load path, and restarts at the
    /// restored stage.
    /// </summary>
    void OnClearSavedData() {
        PlayerPrefs.DeleteAll();
        GameSettings.Load();
        RestartGame();
    }

}
