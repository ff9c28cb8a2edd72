/*
 * Drives a purchasable turret that periodically hits a random castle block. Level 0 means the
 * turret is not bought and does not fire. Upgrade and InstantUpgrade set the level, and
 * UpdateStats then pulls damage and the next price from StatsCalculator, toggles firing and the
 * skin, and raises TurretUpdated. FixedUpdate accumulates a cooldown while the castle is not
 * falling. Each time rateOfFire seconds pass, it starts Fire, which launches a projectile and
 * applies damage after the skin's projectile delay. The static helpers scan every turret in the
 * scene and index their levels by turretIndex.
 */
using UnityEngine;
using System.Collections;

public class AutoTurret : MonoBehaviour {
	public LayerMask castleLayer;
	public int turretIndex;
	public int level;
	public int nextUpgradePrice;
	public float shotDamage;
	public float rateOfFire;
	public float syncDelay;
	public bool fireEnabled;
	public TurretSkin cannonSkin;
	public AudioClip[] upgradeSound;

	public ParticleSystemCompound upgradeAvailablePS;
	public ParticleSystemCompound upgradePS;

	public TurretEvent TurretUpdated;

	float currentCooldown;
	CastleBlock target;
	Castle castle;

	public static int TurretCount{
		get{
			// The scene is scanned on every read.
			return FindObjectsOfType<AutoTurret>().Length;
		}
	}

	public static int[] GetLevels(){
		AutoTurret[] turrets = FindObjectsOfType<AutoTurret>();
		// The result is indexed by turretIndex, so indices must be unique and run from 0 to count
		// minus 1, or this throws or leaves gaps.
		int[] result = new int[turrets.Length];
		foreach (AutoTurret turret in turrets){
			result[turret.turretIndex] = turret.level;
		}
		return result;
	}

	public static void SetLevels(int[] levels){
		AutoTurret[] turrets = FindObjectsOfType<AutoTurret>();
		foreach (AutoTurret turret in turrets){
			// levels needs an entry for every turretIndex present in the scene.
			turret.InstantUpgrade(levels[turret.turretIndex]);
		}
	}

	public static float GetTotalDPS(){
		float totalDPS = 0f;
		AutoTurret[] turrets = FindObjectsOfType<AutoTurret>();
		foreach (AutoTurret turret in turrets){
			if (turret.fireEnabled){
				// This is damage per rateOfFire seconds: 10 damage every 0.5 s adds 20.
				totalDPS += turret.shotDamage / turret.rateOfFire;
			}
		}
		return totalDPS;
	}

	void Awake(){
		castle = FindObjectOfType<Castle>();
		level = 0;
		// Starting the cooldown negative delays the first shot. With syncDelay 0.3 and rateOfFire
		// 1, the first shot comes at 1.3 s, which staggers turrets.
		currentCooldown -= syncDelay;
		GameMaster.CurrencyChanged += OnCurrencyChanged;
	}

	void OnCurrencyChanged(){
		// Before the turret is bought the indicator compares against the buy price; after that it
		// compares against the upgrade price.
		if (level == 0){
			if (GameMaster.currencyAmount >= StatsCalculator.BuyCannonPrice()){
				upgradeAvailablePS.EnableEmission();
			} else {
				upgradeAvailablePS.DisableEmission();
			}
		} else if (level > 0){
			if (GameMaster.currencyAmount >= nextUpgradePrice){
				upgradeAvailablePS.EnableEmission();
			} else {
				upgradeAvailablePS.DisableEmission();
			}
		} else {
			upgradeAvailablePS.DisableEmission();
		}
	}

	public void Activate(){
		fireEnabled = true;
	}

	public void Deactivate(){
		cannonSkin.Deactivate();
		fireEnabled = false;
	}

	IEnumerator Fire(){
		target = castle.GetRandomCastleBlock();
		if (target != null){
			cannonSkin.ShootProjectile(target.position);
			yield return new WaitForSeconds(cannonSkin.projectileDelay);
			// target may have been destroyed while the projectile flies
			if (!target.isDestroyed){
				target.DealDamage(shotDamage);
				CombatTextManager.ShowText(Utilities.FormatNumber(shotDamage, true), target.position, CombatTextManager.TextColorSet.AssistDamage);
			}
		}
		yield return null;
	}

	void UpdateStats(){
		StatsCalculator.CannonStats cs = StatsCalculator.GetCannonByLevel(level);
		// The damage per shot comes from the stats' dps value.
		shotDamage = cs.dps;
		nextUpgradePrice = cs.price;
		// The price just changed, so the upgrade indicator is refreshed.
		OnCurrencyChanged();
		if (level == 0){
			Deactivate();
			// dont change skin
		} else if (level > 0){
			if (!fireEnabled) {
				Activate();
				cannonSkin.Activate();
			}
			upgradePS.Play();
			// Skin upgrades stop at level 5; higher levels keep the level 5 look.
			if (level < 6){
				cannonSkin.SetUpgrade(level);
			}
		}

		// TurretUpdated is invoked without a null check, so it needs a subscriber before any level
		// change.
		TurretUpdated();
	}

	public void Upgrade(){
		// Needs AudioSourceManager.global to be set by a manager with globalSource enabled.
		AudioSourceManager.global.PlaySound(upgradeSound, "Turret");
		level++;
		UpdateStats();
	}

	void InstantUpgrade(int lvl){
		level = lvl;
		UpdateStats();
	}

	void FixedUpdate(){
		if (!castle.IsFalling){
			// if enabled shoot target after cooldown time
			currentCooldown += Time.fixedDeltaTime;
			if (currentCooldown >= rateOfFire){
				if (fireEnabled){
					StartCoroutine(Fire());
				}
				// Subtracting instead of resetting carries over the leftover time: 1.05 s
				// accumulated with rateOfFire 1 keeps 0.05. The cooldown keeps cycling while
				// firing is disabled.
				currentCooldown -= rateOfFire;
			}
		}
	}
}
