using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// A fresh game for each test, as the example starts it: the game's static events cleared, the example's scene built and loaded, its first frame run.
static class Game {

	public static void Start(bool clearSave) {
		Host.Unload();
		foreach (System.Type type in typeof(GameMaster).Assembly.GetTypes()) {
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (typeof(System.Delegate).IsAssignableFrom(field.FieldType)) {
					field.SetValue(null, null);
				}
			}
		}
		PlayerTap.basicTapWeapon.ClearCallbacks();
		if (clearSave) {
			PlayerPrefs.DeleteAll();
		}
		Host.Load(Scene.Build());
		Host.Run(1);
	}

	// Resumes from a save that holds this one value.
	public static void StartSaved(string key, int value) {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt(key, value);
		Start(false);
	}

	public static void Wait(float seconds) {
		Host.Run((int)System.Math.Round(seconds / Time.fixedDeltaTime));
	}

	public static string Text(string name) {
		foreach (Text text in Object.FindObjectsOfType<Text>()) {
			if (text.name == name) {
				return text.text;
			}
		}
		return null;
	}

	// A text that a player sees: its own fading (a UIText's CanvasGroup) has not hidden it.
	public static Text Shown(string content) {
		foreach (Text text in Object.FindObjectsOfType<Text>()) {
			CanvasGroup group = text.GetComponent<CanvasGroup>();
			if (text.text == content && (group == null || group.alpha > 0)) {
				return text;
			}
		}
		return null;
	}

	public static bool Playing(string clip) {
		foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>()) {
			if (source.clip != null && source.clip.name == clip && source.isPlaying) {
				return true;
			}
		}
		return false;
	}

	public static void Land() {
		while (Object.FindObjectOfType<Castle>().IsFalling) {
			Host.Run(1);
		}
	}

	public static List<CastleBlock> Blocks() {
		List<CastleBlock> blocks = new List<CastleBlock>();
		foreach (CastleBlock block in Object.FindObjectsOfType<CastleBlock>()) {
			if (!block.isDestroyed) {
				blocks.Add(block);
			}
		}
		return blocks;
	}

	public static T Find<T>(string name) where T : Component {
		foreach (T component in Object.FindObjectsOfType<T>()) {
			if (component.name == name) {
				return component;
			}
		}
		return null;
	}

}
