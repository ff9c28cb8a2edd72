// Stand-in for the Unity engine: the UI's text, buttons, images and vertex effects, the button's event, and the event system's pointer.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI {

	public struct UIVertex {
		public Vector3 position;
		public Color32 color;
	}

	// Drawn at the end of a frame after its text changed: a plain quad, through the vertex effects on its object.
	public class Text : Behaviour {
		string content = "";
		bool changed = true;
		public List<UIVertex> vertices = new List<UIVertex>();

		public string text {
			get { return content; }
			set {
				content = value;
				changed = true;
			}
		}

		internal void Draw() {
			if (changed) {
				changed = false;
				vertices = new List<UIVertex>();
				for (int i = 0; i < 4; i++) {
					UIVertex vertex = new UIVertex();
					vertex.position = new Vector3(i / 2, i % 3 == 0 ? 0 : 1);
					vertex.color = Color.white;
					vertices.Add(vertex);
				}
				foreach (BaseVertexEffect effect in gameObject.GetComponents<BaseVertexEffect>()) {
					effect.ModifyVertices(vertices);
				}
			}
		}

		internal override void Cloned() {
			vertices = new List<UIVertex>();
		}
	}

	public abstract class BaseVertexEffect : MonoBehaviour {
		public abstract void ModifyVertices(List<UIVertex> vertexList);

		public bool IsActive() {
			return isActiveAndEnabled;
		}
	}

	public class Outline : Behaviour {
		public Color effectColor;
	}

	public class Image : Behaviour {
		public float fillAmount = 1;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

}

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			listeners.Add(call);
		}

		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) {
				call();
			}
		}
	}

}

namespace UnityEngine.EventSystems {

	public class PointerEventData {
	}

	public interface IPointerDownHandler {
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler {
		void OnPointerUp(PointerEventData eventData);
	}

	// The pointer that the host presses on a UI object: a touch (finger 0) while it is down.
	public class EventSystem : MonoBehaviour {
		public static EventSystem current;
		internal GameObject pressed;

		void Awake() {
			current = this;
		}

		public bool IsPointerOverGameObject() {
			return IsPointerOverGameObject(-1);
		}

		public bool IsPointerOverGameObject(int pointerId) {
			return pressed != null && pointerId == 0;
		}
	}

}
