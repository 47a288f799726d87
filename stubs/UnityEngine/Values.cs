// Stand-in for Unity (the engine is not rebuilt): Vector2, Vector3, Rect, Color and ColorUtility.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static float Distance(Vector2 a, Vector2 b) {
			return (float) Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0f);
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
	}

	public static class ColorUtility {
		/// <summary>
		/// Reads "#RRGGBB" or "#RRGGBBAA".
		/// </summary>
		public static bool TryParseHtmlString(string htmlString, out Color color) {
			color = new Color(1f, 1f, 1f, 1f);
			uint value;
			// Only the "#RRGGBB" and "#RRGGBBAA" hex forms parse here, unlike Unity, which also
			// reads "#RGB", "#RGBA" and named colors such as "red"; a failed parse leaves opaque
			// white.
			if (htmlString == null || !htmlString.StartsWith("#") || (htmlString.Length != 7 && htmlString.Length != 9)
					|| !uint.TryParse(htmlString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value)) {
				return false;
			}
			if (htmlString.Length == 7) {
				value = (value << 8) | 0xff;
			}
			color = new Color((value >> 24) / 255f, ((value >> 16) & 0xff) / 255f, ((value >> 8) & 0xff) / 255f, (value & 0xff) / 255f);
			return true;
		}
	}
}
