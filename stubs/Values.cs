// Stand-in for the Unity engine: vectors, rotations, colours, time, random numbers, input and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2 (0f, 0f);
		public static Vector2 operator + (Vector2 a, Vector2 b) => new Vector2 (a.x + b.x, a.y + b.y);
		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2 (a.x - b.x, a.y - b.y);
		public override string ToString () => $"({x:0.##}, {y:0.##})";
	}

	/// <summary>
	/// Unlike Unity, this stub defines no == operator (Unity's allows a tiny error); only Equals
	/// compares, and it compares exactly.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0f, 0f, 0f);
		public static Vector3 one => new Vector3 (1f, 1f, 1f);
		public static Vector3 up => new Vector3 (0f, 1f, 0f);
		public static Vector3 right => new Vector3 (1f, 0f, 0f);
		public static Vector3 forward => new Vector3 (0f, 0f, 1f);
		public float magnitude => (float) Math.Sqrt (x * x + y * y + z * z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp (t, 0f, 1f);

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0f ? target : current + d * (maxDistanceDelta / m);
		}

		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	/// <summary>Euler angles in degrees, applied z, then x, then y, as Unity does.</summary>
	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0f, 0f, 0f, 1f);

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			double h = angle * Math.PI / 360.0;
			float s = (float) Math.Sin (h);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float) Math.Cos (h));
		}

		public static Quaternion Euler (float x, float y, float z) => AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		public static Quaternion Euler (Vector3 euler) => Euler (euler.x, euler.y, euler.z);

		public Vector3 eulerAngles {
			get {
				double sx = Math.Clamp (-2.0 * (y * z - w * x), -1.0, 1.0);
				double ex = Math.Asin (sx);
				double ey = Math.Atan2 (2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
				double ez = Math.Atan2 (2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		static float Degrees (double radians) => (float) ((radians * 180.0 / Math.PI + 360.0) % 360.0);

		public static Quaternion LookRotation (Vector3 forward) {
			if (forward.magnitude == 0f) return identity;
			float pitch = (float) (-Math.Asin (forward.y / forward.magnitude) * 180.0 / Math.PI);
			float yaw = (float) (Math.Atan2 (forward.x, forward.z) * 180.0 / Math.PI);
			return Euler (pitch, yaw, 0f);
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp (t, 0f, 1f);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f ? -1f : 1f;
			Quaternion q = new Quaternion (a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float n = (float) Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion (v.x, v.y, v.z, 0f) * new Quaternion (-q.x, -q.y, -q.z, q.w);
			return new Vector3 (r.x, r.y, r.z);
		}

		public override string ToString () => eulerAngles.ToString ();
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString () => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Random {
		static System.Random generator = new System.Random ();
		/// <summary>
		/// In this stub a seed repeats one sequence, but System.Random makes it, so the numbers
		/// differ from Unity's for the same seed.
		/// </summary>
		public static void InitState (int seed) => generator = new System.Random (seed);
		/// <summary>max is excluded.</summary>
		public static int Range (int min, int max) => max <= min ? min : generator.Next (min, max);
		/// <summary>max is included.</summary>
		public static float Range (float min, float max) => min + (max - min) * generator.Next (0, 1 << 24) / ((1 << 24) - 1);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public sealed class Gyroscope {
		public bool enabled;
		public Quaternion attitude => Host.attitude;
	}

	/// <summary>What the host set for this frame.</summary>
	public static class Input {
		public static Gyroscope gyro { get; } = new Gyroscope ();
		public static int touchCount => Host.touches.Count;
		public static Touch GetTouch (int index) => Host.touches[index];
		public static bool GetKey (KeyCode key) => Host.keys.Contains (key);
		public static bool GetButtonDown (string buttonName) => Host.buttonsDown.Contains (buttonName);
	}
}
