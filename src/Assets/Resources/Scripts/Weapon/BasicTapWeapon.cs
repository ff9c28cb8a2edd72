/*
 * Defines a tap weapon whose damage and price come from StatsCalculator for its current level,
 * with no cooldown.
 */
using UnityEngine;

public class BasicTapWeapon : Weapon {

	protected override void UpdateStats() {
		StatsCalculator.Weapon1Stats stats = StatsCalculator.GetWeaponByLevel( level );
		baseDamage = stats.tapDamage;
		price = stats.price;

		coolDown = 0;
		AOE = 0.2f;

		base.UpdateStats();
	}

}
