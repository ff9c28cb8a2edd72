/*
 * Serves as the base for levelled items: setting Level recomputes stats through the overridable
 * UpdateStats, which then raises Updated. Upgrade adds one level and raises Upgraded after the
 * stats have been updated.
 */
using UnityEngine;

public abstract class Upgradeable {

	public delegate void UpgradeableEvent();

	protected int level = 0;
	protected int price = 0;

	public UpgradeableEvent Upgraded;
	public UpgradeableEvent Updated;

	public int Level {
		get { return level; }
		set {
			level = value;
			UpdateStats();
		}
	}

	public int Price {
		get { return price; }
		set { price = value; }
	}

	public virtual int Upgrade() {
		Level++;

		if(Upgraded != null) {
			Upgraded();
		}

		return Level;
	}

	public void ClearCallbacks() {
		Upgraded = null;
		Updated = null;
	}

	protected virtual void UpdateStats() {
		if(Updated != null)
			Updated();
	}

}
