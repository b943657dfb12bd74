// Stand-in for Unity's Vector2, Vector3, Rect, Mathf and Random.
namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0.0f);
		}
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

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Mathf {
		public static float Min(float a, float b) {
			return System.Math.Min(a, b);
		}

		public static float Abs(float f) {
			return System.Math.Abs(f);
		}

		public static float Sqrt(float f) {
			return (float)System.Math.Sqrt(f);
		}

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * System.Math.Clamp(t, 0.0f, 1.0f);
		}
	}

	public static class Random {
		/// <summary>
		/// Seeded with 1, so every run repeats the same numbers; Unity seeds differently each run.
		/// </summary>
		static readonly System.Random generator = new System.Random(1);

		public static float Range(float min, float max) {
			// Can return min but never max; Unity's float Range can return max.
			return min + (float)generator.NextDouble() * (max - min);
		}

		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}
}
