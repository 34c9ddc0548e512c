// Stands in for the Unity engine: vectors, Mathf and Random.
namespace UnityEngine {
	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		// Moves at most maxDistanceDelta toward target, landing on it exactly when within reach.
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
			float distance = (float)System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
			if (distance <= maxDistanceDelta || distance == 0) {
				return target;
			}
			return new Vector3(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta, current.z + dz / distance * maxDistanceDelta);
		}

		// Equal within a tiny distance, as Unity compares.
		public static bool operator ==(Vector3 a, Vector3 b) {
			float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
			return dx * dx + dy * dy + dz * dz < 1e-10f;
		}

		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Vector3 && this == (Vector3)other;
		}

		public override int GetHashCode() {
			return (x, y, z).GetHashCode();
		}
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static void InitState(int seed) {
			generator = new System.Random(seed);
		}

		// The upper bound is excluded.
		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}

		// Both ends are included.
		public static float Range(float min, float max) {
			return min + (max - min) * generator.Next(0, (1 << 24) + 1) / (1 << 24);
		}

		public static int RandomRange(int min, int max) {
			return Range(min, max);
		}
	}
}
