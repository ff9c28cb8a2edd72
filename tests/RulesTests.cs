using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game keeps static state: its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests {

	[Fact]
	public void LevelStatsGrowAndEveryThirdStageIsABoss() {
		Assert.Equal("(False,100,6,15)", StatsCalculator.GetLevelStatsByLevel(1).ToString());
		Assert.Equal("(False,160,10,21)", StatsCalculator.GetLevelStatsByLevel(2).ToString());
		// a boss doubles the health, the stage after it takes 1.6 times, and the block count steps back
		Assert.Equal("(True,250,11,42)", StatsCalculator.GetLevelStatsByLevel(3).ToString());
		Assert.Equal("(False,400,10,67)", StatsCalculator.GetLevelStatsByLevel(4).ToString());
		Assert.Equal("(True,1030,12,192)", StatsCalculator.GetLevelStatsByLevel(6).ToString());
	}

	[Fact]
	public void TapWeaponAndCannonGrowByLevel() {
		Assert.Equal("(1,50)", StatsCalculator.GetWeaponByLevel(1).ToString());
		Assert.Equal("(1.9,140)", StatsCalculator.GetWeaponByLevel(2).ToString());
		Assert.Equal("(10,100)", StatsCalculator.GetCannonByLevel(1).ToString());
		Assert.Equal("(14.5,150)", StatsCalculator.GetCannonByLevel(2).ToString());
		Assert.Equal("(21,220)", StatsCalculator.GetCannonByLevel(3).ToString());
	}

	[Fact]
	public void BuyCannonPriceStepsWithTheCannonsBought() {
		Host.Unload();
		AutoTurret[] cannons = new AutoTurret[4];
		for (int i = 0; i < 4; i++) {
			cannons[i] = new GameObject("Turret" + i).AddComponent<AutoTurret>();
		}
		int[] prices = { 150, 370, 920, 2300, 0 };
		for (int bought = 0; bought <= 4; bought++) {
			Assert.Equal(prices[bought], StatsCalculator.BuyCannonPrice());
			if (bought < 4) {
				cannons[bought].level = 1;
			}
		}
	}

	[Fact]
	public void FormatNumberShortensWithSuffixes() {
		Assert.Equal("1.5", Utilities.FormatNumber(1.5f));
		Assert.Equal("5", Utilities.FormatNumber(5f, false));
		Assert.Equal("999", Utilities.FormatNumber(999));
		Assert.Equal("1.2K", Utilities.FormatNumber(1234));
		Assert.Equal("12.3M", Utilities.FormatNumber(12345678f));
		Assert.Equal("1.0B", Utilities.FormatNumber(1000000000));
		Assert.Equal("123.4T", Utilities.FormatNumber(123456789012345UL));
		Assert.Equal("1.0aa", Utilities.FormatNumber(1000000000000000UL));
	}

	[Fact]
	public void CastleOfMoreBlocksThanColumnsHoldFillsThemWithoutOverlap() {
		Game.Start(true);
		GameMaster.levelStats = new StatsCalculator.LevelStats(false, 100, 28, 10);
		GameMaster.StartGame();
		Game.Land();
		List<Vector2> cells = new List<Vector2>();
		foreach (CastleBlock block in Game.Blocks()) {
			Assert.DoesNotContain(block.position, cells);
			Assert.InRange(block.position.x, -2, 2);
			Assert.InRange(block.position.y, 0, 5);
			cells.Add(block.position);
		}
		Assert.Equal(28, cells.Count);
	}

	[Fact]
	public void UnreadableSaveTimeGivesNoOfflineTime() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("save_time", "yesterday");
		Game.Start(false);
		Assert.Equal(System.TimeSpan.Zero, GameSettings.save_time_delta);
	}

	[Fact]
	public void TryBuyRefusesWhatTheGoldDoesNotCover() {
		Game.StartSaved("currency", 100);
		GameMaster gameMaster = Object.FindObjectOfType<GameMaster>();
		Assert.False(gameMaster.TryBuy(101));
		Assert.Equal(100, GameMaster.currencyAmount);
		Assert.True(gameMaster.TryBuy(100));
		Assert.Equal(0, GameMaster.currencyAmount);
	}

	[Fact]
	public void SoundsTakeFreeSourcesOnly() {
		Game.Start(true);
		Game.Wait(0.5f);
		AudioClip clip = new AudioClip();
		clip.length = 0.1f;
		for (int i = 0; i < 8; i++) {
			Assert.NotNull(AudioSourceManager.global.PlaySound(clip, "UI"));
		}
		Assert.Null(AudioSourceManager.global.PlaySound(clip, "UI"));
		Game.Wait(0.2f);
		Assert.NotNull(AudioSourceManager.global.PlaySound(clip, "UI"));
	}

	[Fact]
	public void CannonHoldsItsFireWhileTheCastleFalls() {
		Game.StartSaved("turret_level_0", 1);
		Animator projectile = Game.Find<Animator>("Projectile");
		Game.Wait(0.8f);
		Assert.True(Object.FindObjectOfType<Castle>().IsFalling);
		Assert.Equal("", projectile.state);
		Game.Land();
		Game.Wait(1);
		Assert.Equal("Shoot", projectile.state);
	}

}
