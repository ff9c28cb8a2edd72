// Stand-in for the Unity engine: time, input, logging, saved preferences, assets and the plain components.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	// One fixed step a frame: a frame and a fixed update both take 0.02 s of game time.
	public static class Time {
		public static float deltaTime { get { return Engine.step; } }
		public static float fixedDeltaTime { get { return Engine.step; } }
		public static float time { get { return (float)Engine.time; } }
		public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.loadTime); } }
	}

	public static class Debug {
		public static void Log(object message) {
			System.Console.WriteLine("log: " + message);
		}

		public static void LogWarning(object message) {
			System.Console.WriteLine("warning: " + message);
		}

		public static void LogError(object message) {
			System.Console.WriteLine("error: " + message);
		}

		// Drawing only: draws nothing.
		public static void DrawLine(Vector3 start, Vector3 end, Color color) {
		}
	}

	// Drawing only: draws nothing.
	public static class Gizmos {
		public static Color color;

		public static void DrawWireSphere(Vector3 center, float radius) {
		}
	}

	// Kept in a plain text file, a line a key, where the host names one; else in memory.
	public static class PlayerPrefs {
		internal static string file;
		internal static Dictionary<string, string> values;

		static Dictionary<string, string> Values() {
			if (values == null) {
				values = new Dictionary<string, string>();
				if (file != null && File.Exists(file)) {
					foreach (string line in File.ReadAllLines(file)) {
						int split = line.IndexOf('=');
						values[line.Substring(0, split)] = line.Substring(split + 1);
					}
				}
			}
			return values;
		}

		static void Write() {
			if (file != null) {
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, string> pair in Values()) {
					lines.Add(pair.Key + "=" + pair.Value);
				}
				File.WriteAllLines(file, lines.ToArray());
			}
		}

		public static bool HasKey(string key) {
			return Values().ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue) {
			int value;
			return HasKey(key) && int.TryParse(Values()[key], out value) ? value : defaultValue;
		}

		public static string GetString(string key) {
			return HasKey(key) ? Values()[key] : "";
		}

		public static void SetInt(string key, int value) {
			SetString(key, value.ToString());
		}

		public static void SetString(string key, string value) {
			Values()[key] = value;
			Write();
		}

		public static void DeleteAll() {
			Values().Clear();
			Write();
		}
	}

	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object {
			Object asset;
			assets.TryGetValue(path, out asset);
			return asset as T;
		}
	}

	// A phone build: taps come as touches.
	public static class Application {
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }

		// Ends the run at the end of the frame, once OnApplicationQuit has reached every script.
		public static void Quit() {
			Engine.quitRequested = true;
		}
	}

	public enum TouchPhase {
		Began
	}

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;

		internal Touch(Vector2 position) {
			this.fingerId = 0;
			this.position = position;
			this.phase = TouchPhase.Began;
		}
	}

	public enum KeyCode {
		Space,
		Escape
	}

	// What the host gives for the next frame: touches that begin and keys that go down.
	public static class Input {
		internal static List<Touch> touchList = new List<Touch>();
		internal static List<KeyCode> keys = new List<KeyCode>();

		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }

		public static bool GetKeyDown(KeyCode key) {
			return keys.Contains(key);
		}

		// No mouse on a phone.
		public static bool GetMouseButtonDown(int button) {
			return false;
		}

		internal static void Clear() {
			touchList.Clear();
			keys.Clear();
		}
	}

	// Screen units are world units here: the screen shows the world as it is.
	public class Camera : Behaviour {
		public static Camera main {
			get {
				foreach (Camera camera in FindObjectsOfType<Camera>()) {
					if (camera.CompareTag("MainCamera")) {
						return camera;
					}
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}

	public struct LayerMask {
		internal static string[] names = new string[32];
		public int value;

		public static int NameToLayer(string layerName) {
			return System.Array.IndexOf(names, layerName);
		}

		public static implicit operator int(LayerMask mask) { return mask.value; }

		public static implicit operator LayerMask(int value) {
			LayerMask mask = new LayerMask();
			mask.value = value;
			return mask;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	// No animation clips run: the animator keeps the parameters it is given, and the state or trigger it was last sent to.
	public class Animator : Behaviour {
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string state = "";

		public void Play(string stateName) {
			state = stateName;
		}

		public void SetTrigger(string name) {
			parameters[name] = true;
			state = name;
		}

		public void ResetTrigger(string name) {
			parameters[name] = false;
		}

		public void SetBool(string name, bool value) {
			parameters[name] = value;
		}

		public void SetFloat(string name, float value) {
			parameters[name] = value;
		}

		public bool GetBool(string name) {
			object value;
			return parameters.TryGetValue(name, out value) && (bool)value;
		}

		internal override void Cloned() {
			parameters = new Dictionary<string, object>();
		}
	}

	public class SpriteRenderer : Component {
		public Color color = Color.white;
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

}
