/*
 * Drives the game from the console. Main hands the root from Scene.Build to Host, Command maps
 * each split line to one Host call, and Show searches active objects for components and prints
 * their state. Any SystemException a bad line raises is caught in Main and answered with the usage
 * line, so the loop goes on. Such exceptions come from a missing word, an unparsable number or key
 * name, or an unknown command.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Loads the scene, then reads commands, one a line, each running frames, until quit or the end of input.
public static class Program {

	public static void Main() {
		Host.SetPrefsFile("PlayerPrefs.txt");
		Host.Load(Scene.Build());
		Host.Run(1);
		string line;
		while (!Host.ended && (line = Console.ReadLine()) != null) {
			try {
				// Runs of spaces leave empty words, so "tap  1 2" gives words[1] = "", which
				// float.Parse rejects. A blank line gives the single word "" and does nothing.
				Command(line.Trim().Split(' '));
			} catch (SystemException) {
				Console.WriteLine("commands: tap X Y, click NAME, key NAME, wait SECONDS, focus off|on, quit, show");
			}
		}
		Host.Quit();
	}

	static void Command(string[] words) {
		switch (words[0]) {
			case "tap":
				Host.Touch(new Vector2(Number(words[1]), Number(words[2])));
				break;
			case "click":
				if (!Host.Click(words[1])) {
					Console.WriteLine("no " + words[1] + " to click");
				}
				break;
			case "key":
				// Enum.Parse matches KeyCode member names exactly, case included, so "escape"
				// throws an ArgumentException, which Main catches.
				Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "wait":
				// Seconds become whole frames. At fixedDeltaTime 0.02, "wait 1" runs 50 frames,
				// and "wait 0.01" gives 0.5, which Math.Round takes to the even 0, so no frame
				// runs.
				Host.Run((int)Math.Round(Number(words[1]) / Time.fixedDeltaTime));
				break;
			case "focus":
				// Any word but "on" turns focus off.
				Host.Focus(words[1] == "on");
				break;
			case "quit":
				Host.Quit();
				break;
			case "show":
				Show();
				break;
			case "":
				break;
			default:
				throw new FormatException();
		}
	}

	static float Number(string word) {
		// InvariantCulture makes "0.5" parse the same whatever the machine's locale.
		return float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);
	}

	// What a player would see: the visible texts, the castle's blocks, the bags lying, the cannons, the open pop-up or dialog, the boss background, the glows.
	static void Show() {
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>()) {
			// A text counts as seen only when it is non-empty and no CanvasGroup above it has
			// alpha 0.
			if (text.text != "" && Alpha(text.transform) > 0) {
				Console.WriteLine(text.name + ": " + text.text + (text.name == "DamageText" ? " at " + text.transform.position : ""));
			}
		}
		foreach (CastleBlock block in UnityEngine.Object.FindObjectsOfType<CastleBlock>()) {
			if (!block.isDestroyed) {
				// Ceiling shows a block with 0.3 health left as 1 rather than 0.
				Console.WriteLine("block at " + block.position + ", health " + Math.Ceiling(block.health) + " / " + block.maxHealth);
			}
		}
		foreach (BountyBag bag in UnityEngine.Object.FindObjectsOfType<BountyBag>()) {
			if (bag.GetComponent<Animator>().state == "Spawn") {
				Console.WriteLine("bag at " + bag.transform.position + ", value " + bag.bountyValue);
			}
		}
		foreach (AutoTurret turret in UnityEngine.Object.FindObjectsOfType<AutoTurret>()) {
			bool available = turret.upgradeAvailablePS.GetComponentInChildren<ParticleSystem>().enableEmission;
			Console.WriteLine(turret.name + ": level " + turret.level + (turret.fireEnabled ? ", firing" : "") + (available ? ", upgrade available (glows)" : ""));
		}
		foreach (UIAnimator dialog in UnityEngine.Object.FindObjectsOfType<UIAnimator>()) {
			if (dialog.isVisible) {
				Console.WriteLine("open: " + dialog.name);
			}
		}
		AlphaGroup bossBackground = GameObject.FindObjectOfType<AlphaGroup>();
		if (bossBackground.Alpha > 0) {
			Console.WriteLine("boss background, alpha " + bossBackground.Alpha.ToString("0.00"));
		}
		// The TapUpgrade glow is an animator bool, while the coin icon's glow is the last state or
		// trigger its animator was sent.
		if (GameObject.FindObjectOfType<TapUpgradeButton>().GetComponent<Animator>().GetBool("Glow")) {
			Console.WriteLine("TapUpgrade glows");
		}
		if (GameObject.FindObjectOfType<UICoinIcon>().GetComponent<Animator>().state == "Glow") {
			Console.WriteLine("CoinIcon glows");
		}
	}

	static float Alpha(Transform transform) {
		float alpha = 1;
		// Multiplies the CanvasGroup alphas from this transform up to the root, so groups at 0.5
		// and 0.4 give 0.2.
		for (Transform t = transform; t != null; t = t.parent) {
			CanvasGroup group = t.GetComponent<CanvasGroup>();
			if (group != null) {
				alpha *= group.alpha;
			}
		}
		return alpha;
	}

}
