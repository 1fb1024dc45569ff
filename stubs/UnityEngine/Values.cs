// Stand-in for the Unity engine: plain values, maths, randomness and the immediate-mode GUI.
using System;

namespace UnityEngine {
	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black {
			get { return new Color(0f, 0f, 0f); }
		}

		public static Color white {
			get { return new Color(1f, 1f, 1f); }
		}

		public override string ToString() {
			return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0f) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 one {
			get { return new Vector3(1f, 1f, 1f); }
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

		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp(t, 0f, 1f);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180.0);

		public static float Sin(float f) {
			return (float)Math.Sin(f);
		}

		public static float Cos(float f) {
			return (float)Math.Cos(f);
		}

		public static int Min(int a, int b) {
			return Math.Min(a, b);
		}

		public static float Clamp(float value, float min, float max) {
			return Math.Max(min, Math.Min(max, value));
		}

		public static int RoundToInt(float f) {
			return (int)Math.Round(f);
		}
	}

	public static class Random {
		private static readonly System.Random random = new System.Random();

		/// <summary>
		/// The maximum is excluded; a maximum not above the minimum gives the minimum.
		/// </summary>
		public static int Range(int min, int max) {
			return max <= min ? min : random.Next(min, max);
		}

		public static float Range(float min, float max) {
			// NextDouble stays below 1, so the maximum is never returned. Unity's float Range can
			// return it.
			return min + (float)random.NextDouble() * (max - min);
		}

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do {
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				} while (Vector3.Distance(v, Vector3.zero) > 1f);
				return v;
			}
		}
	}

	public enum TextAnchor {
		UpperLeft
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI {
		public static void Label(Rect position, string text, GUIStyle style) {
			// This prints the text instead of drawing it, and ignores the position and style.
			Console.WriteLine(text);
		}
	}

	/// <summary>
	/// Blank: the game's art is not here.
	/// </summary>
	public class Sprite : Object {
	}
}
