/*
 * Holds weapon damage, area and cooldown, and Use stamps the current time as the last use.
 */
using UnityEngine;

public abstract class Weapon : Upgradeable {

	public float baseDamage;

	public float AOE;

	public float lastUsed = 0;
	public float coolDown = 0;

	public void Use() {
		lastUsed = Time.time;
	}

}
