/*
 * Derives balance values by recursion from static base stats: each level's cannon, castle and
 * tap-weapon stats are built from the previous level's, down to level 1, which returns the base.
 * Prices and bounties are floored to multiples of 10. The cannon purchase price comes from a fixed
 * table keyed by how many turrets are already bought.
 */
using UnityEngine;

public class StatsCalculator : MonoBehaviour {

	public static Weapon1Stats weapon1Base = new Weapon1Stats(1, 50);
	public static Weapon2Stats weapon2Base = new Weapon2Stats();
	public static CannonStats cannonBase = new CannonStats(10, 100);
	public static LevelStats levelBase = new LevelStats(false, 100, 6, 15);

	public static int BuyCannonPrice() {
		AutoTurret[] cannons = FindObjectsOfType<AutoTurret>();
		int boughtCount = 0;
		foreach(AutoTurret turret in cannons) {
			if(turret.level > 0) {
				boughtCount++;
			}
		}

		// For example, two turrets above level 0 give a price of 920, and four or more fall
		// through to 0.
		switch(boughtCount) {
			case 0: return 150;
			case 1: return 370;
			case 2: return 920;
			case 3: return 2300;
		}

		return 0;
	}

	public static CannonStats GetCannonByLevel(int level) {

		if(level > 1) {
			CannonStats prevStats = GetCannonByLevel(level - 1);
			// DPS is floored to one decimal and price to tens, so level 2 from the base (10, 100)
			// gives DPS 14.5 and price 150.
			float dps = Mathf.Floor(prevStats.dps * 1.45f * 10) / 10;
			int price = Mathf.FloorToInt( prevStats.price * 1.5f / 10 ) * 10;

			return new CannonStats( dps, price );
		}

		return cannonBase;
	}

	public static LevelStats GetLevelStatsByLevel(int level) {

		if(level > 1) {
			LevelStats prevLevel = GetLevelStatsByLevel( level - 1 );
            // Every third level is a boss level.
            bool boss = (level % 3) == 0;
            int bounty = Mathf.FloorToInt((prevLevel.bounty * 1.618f) / 10) * 10;
            // Two is subtracted for each completed group of three levels, so level 4 becomes 2 and
            // level 7 becomes 3, which slows brick-count growth.
            int fakeLevel = level; fakeLevel -= (((level - 1) / 3)) * 2;
			// Brick count rises from the base of 6 toward 28 and never reaches it: a fakeLevel of
			// 9 gives t = 0.5, so the count is 17.
			int bricksCount = Mathf.FloorToInt( Mathf.Lerp( levelBase.bricksCount, 28, 1.0f - 1.0f / ( fakeLevel / 9f + 1.0f ) ) );
			// Brick health is doubled on a boss level, multiplied by 1.6 right after a boss, and
			// by 1.44 otherwise, so level 2 from 15 gives floor(21.6) = 21.
			int bricksHealth = boss ? Mathf.FloorToInt(prevLevel.bricksHealth * 2.0f) : prevLevel.isBoss ? Mathf.FloorToInt(prevLevel.bricksHealth * 1.6f) : Mathf.FloorToInt(prevLevel.bricksHealth * 1.44f);
			
			return new LevelStats( boss, bounty, bricksCount, bricksHealth );
		}

		return new LevelStats( levelBase.isBoss, levelBase.bounty, levelBase.bricksCount, levelBase.bricksHealth );
	}

	public static Weapon1Stats GetWeaponByLevel( int level ) {
		
		if( level > 1 ) {
			Weapon1Stats prevStats = GetWeaponByLevel( level - 1 );
			// The growth factor rises with level: level 2 from a base damage of 1 gives 1 × (0.5 +
			// 1.4) = 1.9, and price 50 × 2.95 = 147.5 floors to 140.
			float tapDamage = Mathf.Floor(100.0f * prevStats.tapDamage * (0.5f + level * 0.7f)) / 100;

			int price = Mathf.FloorToInt( (prevStats.price  * (1 + (level + 1) * 0.65f) ) / 10 ) * 10;
			
			return new Weapon1Stats( tapDamage, price );
		}

		return new Weapon1Stats( weapon1Base.tapDamage, weapon1Base.price );

	}

	//Trivial weaponStats
	public struct Weapon1Stats {
		public float tapDamage;
		public int price;

		public Weapon1Stats( float tapDamage, int price) {
			this.tapDamage = tapDamage;
			this.price = price;
		}

		public override string ToString() {
			return string.Format("({0},{1})", tapDamage, price);
		}
	}

	public struct Weapon2Stats {
	}

	public struct CannonStats {
		public float dps;
		public int price;

		public CannonStats( float dps, int price) {
			this.dps = dps;
			this.price = price;
		}

		public override string ToString() {
			return string.Format("({0},{1})", dps, price);
		}
	}

	public struct LevelStats {
		public bool isBoss;
		public int bounty;
		public int bricksCount;
		public int bricksHealth;

		public LevelStats(bool isBoss, int loot, int bricksCount, int bricksHealth) {
			this.isBoss = isBoss;
			this.bounty = loot;
			this.bricksCount = bricksCount;
			this.bricksHealth = bricksHealth;
		}

		public override string ToString() {
			return string.Format("({0},{1},{2},{3})", isBoss, bounty, bricksCount, bricksHealth);
		}
	}
}
