/*
 * Defines a tap weapon with maximum int damage and a cooldown value of 10, no matter its level.
 */
using UnityEngine;

public class SecondaryTapWeapon : Weapon {

    protected override void UpdateStats() {

		baseDamage = int.MaxValue;
		coolDown = 10;
		AOE = 0.2f;

		base.UpdateStats();

    }

}
