// Stand-in for the Unity engine: 2D physics queries against box colliders.
using System.Collections.Generic;

namespace UnityEngine {

	// A box centred on its object, 1 x 1 unless the host sets a size; disabled or inactive ones are never hit.
	public class Collider2D : Behaviour {
		/// <summary>
		/// The box ignores the transform's rotation and scale and has no offset in this stub,
		/// unlike Unity's BoxCollider2D, which follows all three.
		/// </summary>
		public Vector2 size = new Vector2(1, 1);

		internal bool Hittable(int layerMask) {
			return isActiveAndEnabled && (layerMask & 1 << gameObject.layer) != 0;
		}

		internal bool Contains(Vector2 point) {
			Vector2 centre = transform.position;
			return Mathf.Abs(point.x - centre.x) <= size.x / 2 && Mathf.Abs(point.y - centre.y) <= size.y / 2;
		}
	}

	/// <summary>
	/// This stub's hit keeps only the collider and the point, while Unity's hit also gives the
	/// distance, normal and fraction.
	/// </summary>
	public struct RaycastHit2D {
		public Collider2D collider;
		public Vector2 point;

		public static implicit operator bool(RaycastHit2D hit) {
			return hit.collider != null;
		}
	}

	public static class Physics2D {
		public static bool raycastsStartInColliders = true;

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) {
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>()) {
				Vector2 centre = collider.transform.position;
				float dx = Mathf.Max(Mathf.Abs(point.x - centre.x) - collider.size.x / 2, 0);
				float dy = Mathf.Max(Mathf.Abs(point.y - centre.y) - collider.size.y / 2, 0);
				if (collider.Hittable(layerMask) && dx * dx + dy * dy <= radius * radius) {
					found.Add(collider);
				}
			}
			return found.ToArray();
		}

		// The nearest box that the ray enters within the distance.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D hit = new RaycastHit2D();
			float nearest = distance;
			Vector2 dir = ((Vector3)direction).normalized;
			foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>()) {
				if (!collider.Hittable(layerMask)) {
					continue;
				}
				float enter = 0;
				if (collider.Contains(origin)) {
					if (!raycastsStartInColliders) {
						continue;
					}
				} else {
					enter = Enter(origin, dir, collider);
				}
				if (enter <= nearest) {
					nearest = enter;
					hit.collider = collider;
					hit.point = origin + dir * enter;
				}
			}
			return hit;
		}

		static float Enter(Vector2 origin, Vector2 dir, Collider2D collider) {
			Vector2 centre = collider.transform.position;
			float[] o = { origin.x, origin.y };
			float[] d = { dir.x, dir.y };
			float[] min = { centre.x - collider.size.x / 2, centre.y - collider.size.y / 2 };
			float[] max = { centre.x + collider.size.x / 2, centre.y + collider.size.y / 2 };
			float enter = 0;
			float exit = float.MaxValue;
			for (int i = 0; i < 2; i++) {
				if (d[i] == 0) {
					if (o[i] < min[i] || o[i] > max[i]) {
						return float.MaxValue;
					}
				} else {
					float a = (min[i] - o[i]) / d[i];
					float b = (max[i] - o[i]) / d[i];
					enter = Mathf.Max(enter, a < b ? a : b);
					exit = System.Math.Min(exit, a < b ? b : a);
				}
			}
			return enter <= exit ? enter : float.MaxValue;
		}
	}

}
