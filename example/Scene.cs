/*
 * Assembles the whole scene. Build registers the audio mixer and three prefabs under resource
 * paths, hooks EmitCoins to the static BountyBagCollected event, then hangs every object under one
 * inactive root that it returns. Small helpers build the repeated shapes: Make parents and places
 * an object, and Prefab makes a hidden, layered template. UIButton makes a button with its sounds,
 * Dialog a panel with a CanvasGroup and UIAnimator, and Cannon a turret with its skin, projectile
 * and effects.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The scene that the Unity editor would hold, built in code with the fields set as an inspector would, and the assets that the scripts load.
// Screen units are world units: the castle stands on y = 0, the HUD above it, the buttons below.
public static class Scene {

	public static GameObject Build() {
		// Layer 8 is the layer of the CastleBlock and BountyBag prefabs and the bit that the tap
		// and turret masks 1 << 8 = 256 select, so these four numbers must change together.
		Host.NameLayer(8, "Castle");
		Host.Register("Audio/AudioMixer", new AudioMixer("Master", "Music", "UI", "Turret", "Castle", "Impact"));
		Host.Register("Prefab/CastleBlock", CastleBlockPrefab());
		Host.Register("Prefab/BountyBag", BountyBagPrefab());
		Host.Register("UI/DamageText", DamageTextPrefab());
		// The event is static, so this one handler serves every bag copied from the prefab.
		BountyBag.BountyBagCollected += EmitCoins;

		GameObject root = new GameObject("Scene");
		// The root stays inactive while parts are added. Until it is switched on, no object under
		// it is active in the hierarchy, and FindObjectsOfType finds none of them.
		root.SetActive(false);

		GameObject camera = Make("Main Camera", root, 0, 4);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		CameraShake shake = camera.AddComponent<CameraShake>();
		shake.keepPosition = true;
		shake.shakeSize = 0.2f;
		shake.shakeSpeed = 40;
		shake.shakeSpeedDeviation = 5;
		shake.shakeTime = 0.5f;

		Make("EventSystem", root, 0, 0).AddComponent<EventSystem>();
		AudioSourceManager sounds = Make("Sounds", root, 0, 0).AddComponent<AudioSourceManager>();
		sounds.audioSourceAmount = 8;
		sounds.globalSource = true;
		GameObject music = Make("Music", root, 0, 0);
		music.AddComponent<AudioSourceManager>().audioSourceAmount = 2;
		MusicPlayer musicPlayer = music.AddComponent<MusicPlayer>();
		musicPlayer.introClip = Clip("music intro", 8);
		musicPlayer.loopClip = Clip("music loop", 30);

		// The castle object starts at the fall start height, y = 8, and CastleFallStop marks y =
		// 0, the ground line.
		Castle castle = Make("Castle", root, 0, 8).AddComponent<Castle>();
		castle.fallStartOrigin = Make("CastleFallStart", root, 0, 8).transform;
		castle.fallStopOrigin = Make("CastleFallStop", root, 0, 0).transform;
		castle.castleFallBeginSound = Clips("castle falls");
		castle.castleFallLandSound = Clips("castle lands");
		castle.gravity = 20;

		GameObject player = Make("Player", root, 0, 0);
		ParticleSystem tapParticles = player.AddComponent<ParticleSystem>();
		tapParticles.startSize = 0.5f;
		tapParticles.startLifetime = 0.3f;
		PlayerTap tap = player.AddComponent<PlayerTap>();
		tap.tapSize = 0.3f;
		// This is a bit mask, not a layer number: bit 8 is set, value 256, matching the layer
		// named Castle.
		tap.castleLayer = 1 << 8;

		GameObject background = Make("Background", root, 0, 0);
		// This is the scene's only AlphaGroup, which lets Program.Show find the boss background
		// with FindObjectOfType.
		AlphaGroup bossBackground = Make("BossBackground", background, 0, 0).AddComponent<AlphaGroup>();
		Make("BossSky", bossBackground.gameObject, 0, 8).AddComponent<SpriteRenderer>();
		Make("BossGround", bossBackground.gameObject, 0, -1).AddComponent<SpriteRenderer>();
		background.AddComponent<BackgroundDirector>().bossBackground = bossBackground;

		GameObject ui = Make("Canvas", root, 0, 0);
		// The HUD row sits at world y = 12, with the stage text at x = 2, the gold text at x = -3
		// and the coin icon beside it at x = -4.
		HudManager hud = Make("HUD", ui, 0, 12).AddComponent<HudManager>();
		hud.levelText = HudText("Stage", hud.gameObject, 2, "Stage ");
		hud.currencyText = HudText("Gold", hud.gameObject, -3, "Gold ");
		GameObject coinIcon = Make("CoinIcon", ui, -4, 12);
		coinIcon.AddComponent<Animator>();
		ParticleMagnet magnet = coinIcon.AddComponent<ParticleMagnet>();
		magnet.attraction = 80;
		magnet.consumptionRange = 0.5f;
		coinIcon.AddComponent<UICoinIcon>().coinMagnet = magnet;
		CastleHealthBar healthBar = Make("HealthBar", ui, 0, 11).AddComponent<CastleHealthBar>();
		healthBar.healthText = Label("Health", healthBar.gameObject, 0, 0, "");
		healthBar.healthFill = Make("HealthFill", healthBar.gameObject, 0, 0).AddComponent<Image>();

		CombatTextManager combatText = Make("CombatText", ui, 0, 0).AddComponent<CombatTextManager>();
		combatText.instanceCount = 10;
		// Each of the three sets holds three colours, all with alpha 255.
		combatText.damageColorSet = new Color32[] { new Color32(255, 255, 255, 255), new Color32(255, 190, 90, 255), new Color32(80, 30, 0, 255) };
		combatText.assistDamageColorSet = new Color32[] { new Color32(200, 230, 255, 255), new Color32(90, 160, 255, 255), new Color32(0, 30, 80, 255) };
		combatText.currencyColorSet = new Color32[] { new Color32(255, 250, 150, 255), new Color32(255, 200, 0, 255), new Color32(90, 60, 0, 255) };

		UpgradePopUp popUp = Dialog<UpgradePopUp>("UpgradePopUp", ui, 0, 9);
		popUp.upgradeTitle = Label("UpgradeTitle", popUp.gameObject, 0, 1, "");
		popUp.upgradeInfo = Label("UpgradeInfo", popUp.gameObject, 0, 0, "");
		Button buy = UIButton("Buy", popUp.gameObject, 0, -1);
		// UpgradeButton lives on the Buy object itself, next to the Button it is handed, and its
		// price label is a child of that object.
		popUp.upgradeButton = buy.gameObject.AddComponent<UpgradeButton>();
		popUp.upgradeButton.button = buy;
		popUp.upgradeButton.buttonInfo = Label("Price", buy.gameObject, 0, 0, "");

		// The bottom row at y = -4 runs TapUpgrade at x = -6, the four cannon buttons at x = 2i -
		// 3 (that is -3, -1, 1 and 3), and ClearSave at 6.
		Button tapUpgrade = UIButton("TapUpgrade", ui, -6, -4);
		tapUpgrade.gameObject.AddComponent<Animator>();
		tapUpgrade.gameObject.AddComponent<TapUpgradeButton>().levelText = Label("TapLevel", tapUpgrade.gameObject, 0, 0, "");
		// Entry i is the x of the turret slotted into button i + 1. Cannon1 and Cannon2 stand left
		// of the castle at -7 and -5, and Cannon3 and Cannon4 stand right at 5 and 7.
		float[] cannonX = { -7, -5, 5, 7 };
		for (int i = 0; i < 4; i++) {
			CannonSlot slot = UIButton("Cannon" + (i + 1), ui, 2 * i - 3, -4).gameObject.AddComponent<CannonSlot>();
			slot.slotTurret = Cannon(root, i, cannonX[i]);
			slot.levelText = Label("Cannon" + (i + 1) + "Level", slot.gameObject, 0, 0, "");
		}

		CastleDestroyedDialog castleDestroyed = Dialog<CastleDestroyedDialog>("CastleDestroyedDialog", ui, 0, 8);
		castleDestroyed.ignoreTapTime = 1;
		castleDestroyed.autoHideTime = 10;
		// The three labels stack at local y = 1, 0 and -1 inside the dialog at y = 8.
		castleDestroyed.txtTime = Label("Time", castleDestroyed.gameObject, 0, 1, "");
		castleDestroyed.txtTaps = Label("Taps", castleDestroyed.gameObject, 0, 0, "");
		castleDestroyed.txtBounty = Label("Bounty", castleDestroyed.gameObject, 0, -1, "");

		QuitGameDialog quit = Dialog<QuitGameDialog>("QuitGameDialog", ui, 0, 7);
		Label("QuitQuestion", quit.gameObject, 0, 1, "Quit the game?");
		quit.yesButton = UIButton("Yes", quit.gameObject, -1, 0);
		quit.noButton = UIButton("No", quit.gameObject, 1, 0);
		quit.backButtonSound = Clip("back button", 0.2f);

		UIButton("ClearSave", ui, 6, -4).gameObject.AddComponent<ClearSaveButton>();
		GameObject logo = Make("IntroLogo", ui, 0, 4);
		logo.AddComponent<Animator>();
		logo.AddComponent<IntroLogoScreen>();

		// Last, so that its Start, which starts the stage, follows the others' Start.
		Make("GameMaster", root, 0, 0).AddComponent<GameMaster>();
		return root;
	}

	static GameObject Make(string name, GameObject parent, float x, float y) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		// SetParent keeps the world position, so localPosition is set after it to make x and y
		// relative to the parent. BossSky at local (0, 8) under Background at the origin ends at
		// world (0, 8), and the Stage text at local (2, 0) under the HUD ends at (2, 12).
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	// A prefab is built inactive and kept out of the scene: only its copies wake.
	static GameObject Prefab(string name, int layer) {
		GameObject go = new GameObject(name);
		// The template is deactivated before any component is added, so it is not active in the
		// hierarchy, while the copies Instantiate returns are.
		go.SetActive(false);
		// Only the root gets the layer; children made with Make keep layer 0.
		go.layer = layer;
		return go;
	}

	/// <summary>
	/// Only the name and the length in seconds are set.
	/// </summary>
	static AudioClip Clip(string name, float length) {
		AudioClip clip = new AudioClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}

	static AudioClip[] Clips(string name) {
		// Gives a one-clip array, 0.2 s long, for the fields typed as clip arrays.
		return new AudioClip[] { Clip(name, 0.2f) };
	}

	static Text Label(string name, GameObject parent, float x, float y, string content) {
		Text text = Make(name, parent, x, y).AddComponent<Text>();
		text.text = content;
		return text;
	}

	static UIText HudText(string name, GameObject parent, float x, string prefix) {
		// Only x is given, so the text sits on its parent's row at local y = 0. Its Text and
		// CanvasGroup are added before UIText, on the same object.
		GameObject go = Make(name, parent, x, 0);
		go.AddComponent<Text>();
		go.AddComponent<CanvasGroup>();
		UIText text = go.AddComponent<UIText>();
		text.prefix = prefix;
		text.showOnStart = true;
		return text;
	}

	static Button UIButton(string name, GameObject parent, float x, float y) {
		GameObject go = Make(name, parent, x, y);
		// Both sounds are set before the Button is added. The Button, not the object, is returned,
		// so callers reach the object through its gameObject.
		ButtonSound sound = go.AddComponent<ButtonSound>();
		sound.pointerDown = Clip("button down", 0.1f);
		sound.pointerUp = Clip("button up", 0.1f);
		return go.AddComponent<Button>();
	}

	static T Dialog<T>(string name, GameObject parent, float x, float y) where T : Component {
		GameObject go = Make(name, parent, x, y);
		// CanvasGroup and UIAnimator are added ahead of T on the same object. Program.Show reports
		// a dialog as open through that UIAnimator, under the dialog's name.
		go.AddComponent<CanvasGroup>();
		go.AddComponent<UIAnimator>();
		return go.AddComponent<T>();
	}

	static AutoTurret Cannon(GameObject root, int index, float x) {
		// Turrets hang from the root, not the canvas, and stand on y = 0 at the given x.
		GameObject go = Make("Turret" + (index + 1), root, x, 0);
		AutoTurret turret = go.AddComponent<AutoTurret>();
		turret.castleLayer = 1 << 8;
		turret.turretIndex = index;
		turret.rateOfFire = 1;
		// The delays run 0, 0.25, 0.5 and 0.75 for indexes 0 to 3.
		turret.syncDelay = index * 0.25f;
		turret.upgradeSound = Clips("cannon upgrade");
		TurretSkin skin = Make("Skin", go, 0, 0).AddComponent<TurretSkin>();
		skin.shotSound = Clips("cannon shot");
		skin.projectileDelay = 0.5f;
		// ShotOrigin and Projectile both sit one unit above the skin, at world (x, 1).
		skin.shotOrigin = Make("ShotOrigin", skin.gameObject, 0, 1).transform;
		skin.projectile = Make("Projectile", skin.gameObject, 0, 1).AddComponent<TurretProjectile>();
		skin.projectile.arc = new Vector3(0, 3, 0);
		// Creates four graphics named Upgrade2 to Upgrade5 (from i + 2), all at the skin's origin.
		skin.upgradeGraphics = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			skin.upgradeGraphics[i] = Make("Upgrade" + (i + 2), skin.gameObject, 0, 0);
		}
		turret.cannonSkin = skin;
		// Each of the two effects is a compound over one Sparks particle system. Program.Show
		// reads the first ParticleSystem under UpgradeAvailable to tell whether a cannon glows.
		turret.upgradeAvailablePS = Particles("UpgradeAvailable", go);
		turret.upgradePS = Particles("UpgradeEffect", go);
		return turret;
	}

	static ParticleSystemCompound Particles(string name, GameObject parent) {
		GameObject go = Make(name, parent, 0, 0);
		Make("Sparks", go, 0, 0).AddComponent<ParticleSystem>();
		return go.AddComponent<ParticleSystemCompound>();
	}

	static GameObject CastleBlockPrefab() {
		// Blocks go on layer 8, which the tap and turret masks select.
		GameObject go = Prefab("CastleBlock", 8);
		go.AddComponent<Animator>();
		go.AddComponent<Collider2D>();
		CastleBlock block = go.AddComponent<CastleBlock>();
		block.fallGravity = 1;
		block.damageSound = Clips("block hit");
		block.destroySound = Clips("block breaks");
		GameObject skins = Make("Skin", go, 0, 0);
		skins.AddComponent<SkinManager>();
		// Adds one child per TileSide name, in the enum's declared order, each named after its
		// side and tagged "Skin".
		foreach (string side in System.Enum.GetNames(typeof(TileSide))) {
			Make(side, skins, 0, 0).tag = "Skin";
		}
		return go;
	}

	static GameObject BountyBagPrefab() {
		GameObject go = Prefab("BountyBag", 8);
		// Tag and layer are set on the root, so the copies Instantiate makes keep them.
		go.tag = "BountyBag";
		go.AddComponent<Animator>();
		go.AddComponent<Collider2D>().size = new Vector2(0.6f, 0.6f);
		BountyBag bag = go.AddComponent<BountyBag>();
		bag.clickableDelay = 0.5f;
		bag.startVelocity = 3;
		bag.bounce = 0.3f;
		bag.collectSound = Clips("bag collected");
		// Each copy carries its own floor as a child, 1.2 units below the bag's origin.
		bag.floorPlane = Make("Floor", go, 0, -1.2f).transform;
		GameObject coins = Make("Coins", go, 0, 0);
		coins.AddComponent<ParticleSystem>();
		coins.AddComponent<ParticleFollow>().maxVelocity = 20;
		return go;
	}

	static GameObject DamageTextPrefab() {
		// Uses layer 0 rather than Castle, so damage texts fall outside the 256 mask.
		GameObject go = Prefab("DamageText", 0);
		go.AddComponent<Text>();
		go.AddComponent<CanvasGroup>();
		go.AddComponent<TextGradient>();
		go.AddComponent<Outline>();
		go.AddComponent<UIText>();
		return go;
	}

	// In Unity the bag's Collect animation plays its coins; no clips run here, so a few are emitted in its place.
	static void EmitCoins(BountyBag bag) {
		// The bag root holds no ParticleSystem, so the depth-first search lands on its Coins
		// child.
		ParticleSystem coins = bag.GetComponentInChildren<ParticleSystem>();
		coins.Play();
		// Emits five coins from the bag's world position, each lasting 3 seconds, with a random
		// velocity of length up to 4 (a point inside the unit circle times 4).
		for (int i = 0; i < 5; i++) {
			ParticleSystem.Particle coin = new ParticleSystem.Particle();
			coin.position = bag.transform.position;
			coin.velocity = Random.insideUnitCircle * 4;
			coin.lifetime = 3;
			coin.startLifetime = 3;
			coins.Emit(coin);
		}
	}

}
