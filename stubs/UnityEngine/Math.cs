// Stand-in for the Unity engine: vectors, colours, Mathf and Random.

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }

		public static float Distance(Vector2 a, Vector2 b) {
			return ((Vector3)(a - b)).magnitude;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return ((Vector3)a - (Vector3)b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override bool Equals(object other) { return other is Vector2 && this == (Vector2)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
		public override string ToString() { return string.Format("({0:0.0}, {1:0.0})", x, y); }
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3(float x, float y) : this(x, y, 0) {
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		internal float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)System.Math.Sqrt(sqrMagnitude); } }

		public Vector3 normalized {
			get {
				float length = magnitude;
				return length > 1e-5f ? this / length : zero;
			}
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp01(t);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 delta = target - current;
			float distance = delta.magnitude;
			if (distance <= maxDistanceDelta || distance == 0) {
				return target;
			}
			return current + delta / distance * maxDistanceDelta;
		}

		public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) {
			return vector.magnitude > maxLength ? vector.normalized * maxLength : vector;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1) {
		}

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }

		public static implicit operator Color32(Color c) {
			return new Color32(Channel(c.r), Channel(c.g), Channel(c.b), Channel(c.a));
		}

		static byte Channel(float value) {
			return (byte)System.Math.Round(Mathf.Clamp01(value) * 255);
		}
	}

	public struct Color32 {
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color32 Lerp(Color32 a, Color32 b, float t) {
			t = Mathf.Clamp01(t);
			return new Color32((byte)(a.r + (b.r - a.r) * t), (byte)(a.g + (b.g - a.g) * t), (byte)(a.b + (b.b - a.b) * t), (byte)(a.a + (b.a - a.a) * t));
		}

		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public static class Mathf {
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Ceil(float f) { return (float)System.Math.Ceiling(f); }
		public static int CeilToInt(float f) { return (int)System.Math.Ceiling(f); }
		public static float Floor(float f) { return (float)System.Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
		public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }
		public static float Sin(float f) { return (float)System.Math.Sin(f); }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }

		// Never throws: with min above max, a value past both gives max.
		public static int Clamp(int value, int min, int max) {
			if (value < min) {
				return min;
			}
			return value > max ? max : value;
		}

		public static float Clamp(float value, float min, float max) {
			if (value < min) {
				return min;
			}
			return value > max ? max : value;
		}

		public static float Clamp01(float value) {
			return Clamp(value, 0, 1);
		}

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Clamp01(t);
		}

		// Gives the target itself once it is within reach.
		public static float MoveTowards(float current, float target, float maxDelta) {
			if (Abs(target - current) <= maxDelta) {
				return target;
			}
			return current + System.Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static int seed {
			set { generator = new System.Random(value); }
		}

		/// <summary>
		/// Built on NextDouble, so it stays below 1 apart from float rounding, whereas Unity's
		/// Random.value includes 1.
		/// </summary>
		public static float value {
			get { return (float)generator.NextDouble(); }
		}

		// Excludes max; gives min when max is not above it.
		public static int Range(int min, int max) {
			return max <= min ? min : generator.Next(min, max);
		}

		/// <summary>
		/// Draws from value, so it mostly stays below max, whereas Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max) {
			return min + value * (max - min);
		}

		public static Vector2 insideUnitCircle {
			get {
				Vector2 point;
				do {
					point = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
				} while (((Vector3)point).sqrMagnitude > 1);
				return point;
			}
		}
	}

}
