using System.Collections.Generic;
using UnityEngine;
using Xunit;

// What the game does, each through the example's scene as a player would drive it.
public class StartTests {

	[Fact]
	public void StartBuildsStageOneCastleThatFallsLandsAndShakesTheCamera() {
		Game.Start(true);
		Castle castle = Object.FindObjectOfType<Castle>();
		Assert.Equal(6, Game.Blocks().Count);
		Assert.Equal(90, castle.TotalHealth);
		Assert.Equal("90 / 90", Game.Text("Health"));
		Assert.Equal("Stage 1", Game.Text("Stage"));
		Assert.Equal("Gold 0", Game.Text("Gold"));
		Assert.Equal("music intro", Game.Find<AudioSource>("Music").clip.name);
		Vector3 cameraAt = Camera.main.transform.position;
		while (castle.IsFalling) {
			Host.Run(1);
		}
		Assert.Equal(0, castle.transform.position.y);
		Assert.NotEqual(cameraAt, Camera.main.transform.position);
		// one tile a block, picked by its raycasts: a bottom tile on the ground, a top tile under open sky
		List<CastleBlock> blocks = Game.Blocks();
		foreach (CastleBlock block in blocks) {
			Transform[] tiles = block.GetComponentInChildren<SkinManager>().GetComponentsInChildren<Transform>();
			Assert.Equal(2, tiles.Length);
			string tile = tiles[1].name;
			bool above = blocks.Exists(b => b.position == block.position + Vector2.up);
			if (block.position.y > 0) {
				Assert.Equal(!above, new List<string> { "NW", "N", "NE", "T_Top" }.Contains(tile));
			} else if (!tile.StartsWith("T")) {
				Assert.Contains(tile, new List<string> { "SW", "S", "SE" });
			}
		}
	}

}
public class PlayTests {

	[Fact]
	public void TapDamagesTheNearestBlockAndBreaksItIntoABag() {
		Game.Start(true);
		Game.Land();
		CastleBlock block = Game.Blocks().Find(b => b.bounty > 0);
		Host.Touch(block.position + new Vector2(0.4f, 0));
		Assert.Equal(14, block.health);
		Assert.Equal(1, PlayerTap.CastleTapCount);
		Assert.Equal("89 / 90", Game.Text("Health"));
		Assert.Equal(1, Game.Find<ParticleSystem>("Player").particleCount);
		Transform damageText = Game.Find<Transform>("DamageText");
		float textY = damageText.position.y;
		Host.Run(5);
		Assert.True(Game.Shown("1.0") != null && damageText.position.y > textY && damageText.GetComponent<CanvasGroup>().alpha < 1);
		// a touch over UI is not a castle tap
		Game.Find<Transform>("TapUpgrade").position = block.position;
		Host.Click("TapUpgrade");
		Assert.Equal(14, block.health);
		Assert.Equal(1, PlayerTap.CastleTapCount);
		while (!block.isDestroyed) {
			Host.Touch(block.position);
		}
		Assert.Equal(15, PlayerTap.CastleTapCount);
		Assert.True(Game.Playing("block breaks"));
		Assert.Equal(5, Game.Blocks().Count);
		Assert.Equal(block.bounty, Object.FindObjectOfType<BountyBag>().bountyValue);
	}

	[Fact]
	public void CollectingALandedBagAddsItsBountyAndCoinsReachTheIcon() {
		Game.StartSaved("tap_level", 5);
		Game.Land();
		CastleBlock block = Game.Blocks().Find(b => b.bounty > 0);
		Host.Touch(block.position);
		BountyBag bag = Object.FindObjectOfType<BountyBag>();
		Host.Touch(bag.transform.position);
		Assert.Equal(0, GameMaster.currencyAmount);
		Game.Wait(1);
		Host.Touch(bag.transform.position);
		Assert.Equal(block.bounty, GameMaster.currencyAmount);
		// in the currency colours: the gradient reaches the drawn text's top vertices
		Assert.Equal(new Color32(255, 250, 150, 255), Game.Shown(Utilities.FormatNumber(block.bounty)).vertices[1].color);
		Game.Wait(2);
		Assert.Equal("Gold " + block.bounty, Game.Text("Gold"));
		Assert.Equal("Glow", Game.Find<Animator>("CoinIcon").state);
	}

	[Fact]
	public void ClearingAStageShowsTheDialogThenTheNextStageAndEveryThirdIsABoss() {
		Game.StartSaved("tap_level", 5);
		UIAnimator dialog = Game.Find<UIAnimator>("CastleDestroyedDialog");
		AlphaGroup bossBackground = Game.Find<AlphaGroup>("BossBackground");
		for (int stage = 1; stage <= 3; stage++) {
			Game.Land();
			List<CastleBlock> blocks = Game.Blocks();
			foreach (CastleBlock block in blocks) {
				Host.Touch(block.position);
			}
			Assert.True(dialog.isVisible);
			Assert.Equal(blocks.Count.ToString(), Game.Text("Taps"));
			Assert.Equal(Utilities.FormatNumber(GameMaster.levelStats.bounty), Game.Text("Bounty"));
			Assert.Matches("^0m [0-2]s$", Game.Text("Time"));
			Host.Touch(Vector2.zero);
			Assert.True(dialog.isVisible);
			Game.Wait(1);
			// the blocks have fallen to the ground, the bags lie there
			Assert.True(blocks.TrueForAll(b => b.transform.localPosition.y == 0));
			Assert.Equal(0, GameMaster.currencyAmount);
			if (stage == 2) {
				Game.Wait(9.5f);
			} else {
				Host.Touch(Vector2.zero);
			}
			Assert.False(dialog.isVisible);
			Assert.Equal("Stage " + (stage + 1), Game.Text("Stage"));
			Assert.Equal(GameMaster.levelStats.isBoss, stage == 2);
			// the bags left lying are collected as the next stage starts
			Assert.Equal(StatsCalculator.GetLevelStatsByLevel(stage).bounty / (blocks.Count / 3 + 1) * (blocks.Count / 3 + 1), GameMaster.currencyAmount);
			GameMaster.currencyAmount = 0;
			Game.Wait(1);
			Assert.Equal(stage == 2 ? 1 : 0, bossBackground.Alpha);
		}
	}

	[Fact]
	public void TapUpgradeSpendsTheGoldAndRaisesTheDamage() {
		Game.StartSaved("currency", 60);
		Animator button = Game.Find<Animator>("TapUpgrade");
		UIAnimator popUp = Game.Find<UIAnimator>("UpgradePopUp");
		Assert.True(button.GetBool("Glow"));
		Host.Click("TapUpgrade");
		Assert.True(popUp.isVisible);
		Assert.Equal("<b>Upgrade Tap</b>", Game.Text("UpgradeTitle"));
		Assert.Equal("Damage: 1.0 -> 1.9", Game.Text("UpgradeInfo"));
		Assert.Equal("50", Game.Text("Price"));
		Host.Click("Buy");
		Assert.Equal(10, GameMaster.currencyAmount);
		Assert.Equal(2, PlayerTap.basicTapWeapon.Level);
		Assert.Equal("2", Game.Text("TapLevel"));
		Assert.Equal("140", Game.Text("Price"));
		Assert.False(button.GetBool("Glow"));
		// too little gold: the buy button does nothing
		Assert.False(Game.Find<UnityEngine.UI.Button>("Buy").interactable);
		Host.Click("Buy");
		Assert.Equal(2, PlayerTap.basicTapWeapon.Level);
		// a touch outside the UI hides the pop-up, and the tap deals the new damage
		Game.Land();
		CastleBlock block = Game.Blocks()[0];
		Host.Touch(block.position);
		Assert.Equal(15 - 1.9f, block.health, 3);
		Assert.False(popUp.isVisible);
		Host.Click("TapUpgrade");
		Game.Wait(7.5f);
		Assert.True(popUp.isVisible);
		Game.Wait(0.6f);
		Assert.False(popUp.isVisible);
	}

	[Fact]
	public void BoughtCannonFiresByItselfAndUpgrades() {
		Game.StartSaved("currency", 1000);
		Game.Land();
		AutoTurret cannon = Game.Find<AutoTurret>("Turret1");
		Host.Click("Cannon1");
		Assert.Equal("<b>Buy Cannon</b>", Game.Text("UpgradeTitle"));
		Assert.Equal("150", Game.Text("Price"));
		Host.Click("Buy");
		Assert.Equal(850, GameMaster.currencyAmount);
		Assert.Equal("1", Game.Text("Cannon1Level"));
		Assert.Equal("<b>Cannon Lv1</b>", Game.Text("UpgradeTitle"));
		Assert.Equal("100", Game.Text("Price"));
		Assert.True(cannon.cannonSkin.gameObject.activeSelf && cannon.fireEnabled);
		Host.Click("Cannon2");
		Assert.Equal("370", Game.Text("Price"));
		// the shot flies an arc; its damage lands after projectileDelay
		Animator projectile = Game.Find<Animator>("Projectile");
		while (projectile.state != "Shoot") {
			Host.Run(1);
		}
		Castle castle = Object.FindObjectOfType<Castle>();
		Vector3 from = cannon.cannonSkin.shotOrigin.position;
		Game.Wait(0.24f);
		Assert.True(projectile.transform.position.y > from.y + 2);
		Assert.Equal(90, castle.CurrentHealth);
		Game.Wait(0.3f);
		Assert.Equal("Hit", projectile.state);
		Assert.Equal(80, castle.CurrentHealth);
		Assert.Equal(new Color32(200, 230, 255, 255), Game.Shown("10").vertices[1].color);
		// upgrading: its price spent, its graphics by level, its particles while the gold covers the next
		Host.Click("Cannon1");
		Host.Click("Buy");
		Assert.Equal(750, GameMaster.currencyAmount);
		Assert.Equal("<b>Cannon Lv2</b>", Game.Text("UpgradeTitle"));
		Assert.True(cannon.cannonSkin.upgradeGraphics[0].activeSelf && !cannon.cannonSkin.upgradeGraphics[1].activeSelf);
		Assert.True(cannon.upgradeAvailablePS.GetComponentInChildren<ParticleSystem>().enableEmission);
	}

}
public class SessionTests {

	[Fact]
	public void FocusLossAndQuitSaveAndTheNextStartResumes() {
		Game.StartSaved("currency", 500);
		Host.Click("Cannon1");
		Host.Click("Buy");
		Host.Focus(false);
		Assert.Equal("350", PlayerPrefs.GetString("currency"));
		Assert.Equal("1", PlayerPrefs.GetString("turret_level_0"));
		Host.Click("TapUpgrade");
		Host.Click("Buy");
		Host.Quit();
		Assert.True(Host.ended);
		System.IO.TextWriter output = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		Game.Start(false);
		System.Console.SetOut(output);
		Assert.Equal(300, GameMaster.currencyAmount);
		Assert.Equal(2, PlayerTap.basicTapWeapon.Level);
		Assert.Equal(1, Game.Find<AutoTurret>("Turret1").level);
		Assert.Equal("1", Game.Text("Cannon1Level"));
		Assert.Equal("Stage 1", Game.Text("Stage"));
		Assert.Contains("log: Time past: ", log.ToString());
		Assert.Contains("Turret DPS: 10", log.ToString());
	}

	[Fact]
	public void ClearSaveRestartsAtStageOneWithNoGoldNoCannonsAndNoBags() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("stage", 2);
		PlayerPrefs.SetInt("currency", 1000);
		PlayerPrefs.SetInt("turret_level_0", 3);
		Game.Start(false);
		Game.Land();
		foreach (CastleBlock block in Game.Blocks()) {
			while (block.bounty > 0 && !block.isDestroyed) {
				Host.Touch(block.position);
			}
		}
		Assert.NotNull(Object.FindObjectOfType<BountyBag>());
		Host.Click("ClearSave");
		Assert.False(PlayerPrefs.HasKey("currency"));
		Assert.Equal("Stage 1", Game.Text("Stage"));
		Assert.Equal(0, GameMaster.currencyAmount);
		Assert.Null(Object.FindObjectOfType<BountyBag>());
		Assert.False(Game.Find<AutoTurret>("Turret1").fireEnabled);
		Assert.Equal(6, Game.Blocks().Count);
	}

	[Fact]
	public void BackKeyTogglesTheQuitDialogAndYesQuitsSaving() {
		Game.StartSaved("currency", 70);
		UIAnimator dialog = Game.Find<UIAnimator>("QuitGameDialog");
		Host.Key(KeyCode.Escape);
		Assert.True(dialog.isVisible);
		Assert.True(Game.Playing("back button"));
		Host.Key(KeyCode.Escape);
		Assert.False(dialog.isVisible);
		Host.Key(KeyCode.Escape);
		Host.Click("No");
		Assert.False(dialog.isVisible);
		// hidden, its buttons take no clicks
		Assert.False(Host.Click("Yes"));
		Host.Key(KeyCode.Escape);
		PlayerPrefs.DeleteAll();
		Host.Click("Yes");
		Assert.True(Host.ended);
		Assert.Equal("70", PlayerPrefs.GetString("currency"));
	}

	[Fact]
	public void TapSkipsTheIntroLogo() {
		Game.Start(true);
		Host.Touch(new Vector2(9, 9));
		Assert.True(Game.Find<Animator>("IntroLogo").GetBool("Skip"));
	}

	[Fact]
	public void ButtonSoundsPlayInTheUIGroupAndUnknownGroupsInMaster() {
		Game.Start(true);
		Host.Click("ClearSave");
		List<string> played = new List<string>();
		foreach (AudioSource source in Game.Find<AudioSourceManager>("Sounds").GetComponentsInChildren<AudioSource>()) {
			if (source.isPlaying) {
				played.Add(source.clip.name + " in " + source.outputAudioMixerGroup.name);
			}
		}
		Assert.Contains("button down in UI", played);
		Assert.Contains("button up in UI", played);
		Assert.Equal("Master", AudioSourceManager.global.PlaySound(new AudioClip(), "Nowhere").outputAudioMixerGroup.name);
	}

}
// The public calls that nothing in the scene makes, on the example's scene.
public class PublicCallTests {

	[Fact]
	public void MusicFadesOutAndStops() {
		Game.Start(true);
		AudioSource[] music = Game.Find<MusicPlayer>("Music").GetComponentsInChildren<AudioSource>();
		Assert.True(music[0].isPlaying && music[1].isPlaying);
		Game.Find<MusicPlayer>("Music").FadePlaying();
		Game.Wait(0.5f);
		Assert.Equal(0.5f, music[0].volume, 2);
		Game.Wait(0.6f);
		Assert.False(music[0].isPlaying || music[1].isPlaying);
	}

	[Fact]
	public void SkinManagerPicksByPathByIndexAndAtRandom() {
		Game.Start(true);
		SkinManager skins = Object.FindObjectOfType<SkinManager>();
		Transform north = skins.transform.GetChild((int)TileSide.N);
		north.gameObject.AddComponent<SkinManager>();
		GameObject mossy = new GameObject("Mossy");
		GameObject plain = new GameObject("Plain");
		foreach (GameObject sub in new GameObject[] { mossy, plain }) {
			sub.tag = "Skin";
			sub.transform.SetParent(north);
		}
		skins.PickSkinByName("N", "Plain");
		Assert.Equal(new string[] { "Skin", "N", "Plain" }, Names(skins));
		skins.PickSkinByName(new string[] { "N" });
		Assert.Equal(3, Names(skins).Length);
		skins.PickSkinByIndex((int)TileSide.SE);
		Assert.Equal(new string[] { "Skin", "SE" }, Names(skins));
		skins.PickRandomSkin();
		int shown = 0;
		for (int i = 0; i < skins.transform.childCount; i++) {
			shown += skins.transform.GetChild(i).gameObject.activeSelf ? 1 : 0;
		}
		Assert.Equal(1, shown);
	}

	static string[] Names(SkinManager skins) {
		Transform[] active = skins.GetComponentsInChildren<Transform>();
		return System.Array.ConvertAll(active, t => t.name);
	}

	[Fact]
	public void SecondaryTapWeaponDealsItsDamageOnTheNextTap() {
		Game.Start(true);
		Game.Land();
		SecondaryTapWeapon weapon = new SecondaryTapWeapon();
		weapon.Level = 1;
		PlayerTap.SwitchWeapon(weapon);
		CastleBlock block = Game.Blocks()[0];
		Host.Touch(block.position);
		Assert.True(block.isDestroyed);
		Assert.Equal(Time.time, weapon.lastUsed);
	}

	[Fact]
	public void InstancePoolHandsOutItsObjects() {
		Game.Start(true);
		InstancePool pool = new InstancePool();
		pool.Initialize("Bags", 3, "Prefab/BountyBag");
		Assert.Equal(3, pool.Count);
		BountyBag second = pool.GetObject<BountyBag>(1);
		Assert.Null(pool.GetObject<BountyBag>(3));
		pool.GetAnyUnused<BountyBag>().Activate();
		Assert.Same(second, pool.GetAnyUnused<BountyBag>());
		second.Activate();
		pool.GetObject<BountyBag>(2).Activate();
		Assert.Null(pool.GetAnyUnused<BountyBag>());
		pool.DeactivateAll();
		Assert.NotNull(pool.GetAnyUnused<BountyBag>());
	}

	[Fact]
	public void UtilitiesHelpers() {
		Game.Start(true);
		Assert.Equal(new Vector2(3, 2), Utilities.UnclampedLerp(new Vector2(1, 0), new Vector2(2, 1), 2));
		Assert.Equal(new Vector2(-2, -1), Utilities.UnclampedLerp(new Vector2(1, 0), new Vector2(2, 1), -1));
		Assert.Equal(0.5f, Utilities.UnclampedLerp(1f, 2f, -0.5f));
		Assert.False(Utilities.CheckNull(null, "Castle"));
		Assert.True(Utilities.CheckNull(Object.FindObjectOfType<Castle>(), "Castle"));
		Assert.NotNull(Utilities.LoadGameObject("Prefab/BountyBag"));
		Assert.Null(Utilities.LoadGameObject("Prefab/Dragon"));
		bool done = false;
		Object.FindObjectOfType<Castle>().StartCoroutine(Utilities.ScheduleAction(delegate { done = true; }, 0.5f));
		Game.Wait(0.46f);
		Assert.False(done);
		Game.Wait(0.06f);
		Assert.True(done);
		Game.Land();
		Vector2 below = Game.Blocks()[0].position + Vector2.up * -3;
		Assert.True(Utilities.Raycast2DDraw(below, Vector2.up, 5, 1 << 8));
		Assert.False(Utilities.Raycast2DDraw(below, -Vector2.up, 5, 1 << 8));
	}

}
