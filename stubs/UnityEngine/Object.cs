// Stand-in for the Unity engine: objects, game objects, components and the scene that holds them.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// Tests only for a null reference. Unity's Object also gives false for a destroyed object
		/// and overloads == to match, which this class does not.
		/// </summary>
		public static implicit operator bool(Object obj) {
			return !ReferenceEquals(obj, null);
		}

		// A copy of a prefab (kept out of the scene), with the references inside it pointing into the copy; it comes out active.
		public static T Instantiate<T>(T original) where T : Object {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			// Only a GameObject can be copied: for a component, the cast gives null and the call
			// throws. Unity copies the component's whole object and returns the matching
			// component.
			GameObject copy = (original as GameObject).CloneTree(null, map);
			foreach (Object clone in map.Values) {
				if (clone is MonoBehaviour) {
					Remap(clone, map);
				}
			}
			// Unity leaves a copy of an inactive original inactive; here the copy is switched on
			// whatever the original's state.
			copy.SetActive(true);
			return copy as T;
		}

		static void Remap(Object clone, Dictionary<Object, Object> map) {
			for (System.Type type = clone.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(clone);
					Object reference = value as Object;
					Object[] references = value as Object[];
					if (reference != null && map.ContainsKey(reference)) {
						field.SetValue(clone, map[reference]);
					} else if (references != null) {
						System.Array copied = (System.Array)references.Clone();
						for (int i = 0; i < references.Length; i++) {
							if (references[i] != null && map.ContainsKey(references[i])) {
								copied.SetValue(map[references[i]], i);
							}
						}
						field.SetValue(clone, copied);
					}
				}
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach (GameObject go in GameObject.scene.ToArray()) {
				if (go.activeInHierarchy) {
					foreach (Component component in go.components) {
						if (component is T) {
							found.Add(component as T);
						}
					}
				}
			}
			return found.ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object {
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public Transform transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			scene.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		internal bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (value != active) {
				active = value;
				if (activeInHierarchy) {
					Engine.Wake(this);
				}
			}
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public T GetComponent<T>() {
			foreach (Component component in components) {
				if (component is T) {
					return (T)(object)component;
				}
			}
			return default(T);
		}

		internal T[] GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component component in components) {
				if (component is T) {
					found.Add((T)(object)component);
				}
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(System.Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!components.Exists(required.type.IsInstanceOfType)) {
					AddComponent(required.type);
				}
			}
			Component component = (Component)System.Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Engine.Added(component);
			return component;
		}

		// Depth first, this object first, active objects only.
		internal void Collect<T>(List<T> found) {
			if (activeInHierarchy) {
				foreach (Component component in components) {
					if (component is T) {
						found.Add((T)(object)component);
					}
				}
				foreach (Transform child in transform.children) {
					child.gameObject.Collect(found);
				}
			}
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.layer = layer;
			copy.active = parent != null && active;
			if (parent != null) {
				copy.transform.SetParent(parent);
			}
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component component in components) {
				if (!(component is Transform)) {
					Component clone = component.Clone();
					clone.gameObject = copy;
					copy.components.Add(clone);
					Engine.Added(clone);
					map[component] = clone;
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.CloneTree(copy.transform, map);
			}
			return copy;
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject {
			get { return owner; }
			internal set { owner = value; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public bool CompareTag(string tag) {
			return owner.CompareTag(tag);
		}

		public T GetComponent<T>() {
			return owner.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			owner.Collect(found);
			return found.ToArray();
		}

		internal Component Clone() {
			// MemberwiseClone copies every field, private and non-serialized ones too. Unity's
			// Instantiate copies only serialized fields and leaves the rest at their defaults.
			Component clone = (Component)MemberwiseClone();
			clone.Cloned();
			return clone;
		}

		// A copy made by Instantiate gets state of its own where the original holds a collection.
		internal virtual void Cloned() {
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get; internal set; }

		// No rotation or scale reaches the world position: it is the parent's position plus the local one.
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		// Keeps the world position, as Unity does.
		public void SetParent(Transform newParent) {
			Vector3 world = position;
			if (parent != null) {
				parent.children.Remove(this);
			}
			parent = newParent;
			if (parent != null) {
				parent.children.Add(this);
			}
			position = world;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;

		internal bool isActiveAndEnabled {
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		/// <summary>
		/// Returns nothing, where Unity returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine(System.Collections.IEnumerator routine) {
			Engine.StartRoutine(this, routine);
		}

		internal override void Cloned() {
			awoken = false;
			started = false;
		}
	}

	public class RequireComponent : System.Attribute {
		public System.Type type;

		public RequireComponent(System.Type type) {
			this.type = type;
		}
	}

	public class ExecuteInEditMode : System.Attribute {
	}

	public class AddComponentMenu : System.Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

}
