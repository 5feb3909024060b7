// Stand-in for Unity's engine: the math types the game's scripts use. Quaternion math hands on to
// System.Numerics, whose yaw, pitch and roll follow Unity's Euler order (z, then x, then y).
using System;
using Numerics = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
		public static Vector3 operator *(float d, Vector3 v) { return v * d; }
	}

	public struct Quaternion {
		const float Degree = MathF.PI / 180;
		public float x, y, z, w;

		Quaternion(Numerics.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }

		Numerics.Quaternion numerics { get { return new Numerics.Quaternion(x, y, z, w); } }

		public Vector3 eulerAngles {
			get {
				return new Vector3(Angle(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
					Angle(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
					Angle(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
			}
		}

		/// <summary>Radians to degrees from 0 up to 360, as Unity gives Euler angles.</summary>
		static float Angle(float radians) { return (radians / Degree % 360 + 360) % 360; }

		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * Degree, x * Degree, z * Degree));
		}

		public static Quaternion Slerp(Quaternion from, Quaternion to, float t) {
			return new Quaternion(Numerics.Quaternion.Slerp(from.numerics, to.numerics, Math.Clamp(t, 0, 1)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.numerics * b.numerics); }

		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			Numerics.Vector3 v = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), rotation.numerics);
			return new Vector3(v.X, v.Y, v.Z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	public static class Mathf {
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	/// <summary>
	/// No seed can be set here, unlike Unity's Random, whose seed a script can set; runs therefore
	/// differ, and the tests on random values accept each possible one.
	/// </summary>
	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>An int from min up to, but not including, max.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}
}
