// Stand-in for Unity's engine: the value types (vectors, rotation, rect, colours) and Random.
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Any index other than 0 reads or writes y here, unlike Unity, which throws
		/// IndexOutOfRangeException for indices other than 0 and 1.
		/// </summary>
		public float this[int index]
		{
			get { return index == 0 ? x : y; }
			set
			{
				if (index == 0) x = value;
				else y = value;
			}
		}

		public static Vector2 one => new Vector2(1f, 1f);
		public static Vector2 up => new Vector2(0f, 1f);

		public static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
		/// <summary>
		/// The comparison is exact here, as is Vector3's below, unlike Unity, where == on either
		/// type treats vectors less than 1e-5 apart as equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public override bool Equals(object o) => o is Vector2 v && this == v;
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2);
	}

	[Serializable]
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);

		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
	}

	[Serializable]
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float len = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			if (len == 0f)
			{
				return identity;
			}
			float half = angle * Mathf.Deg2Rad * 0.5f;
			float s = (float)Math.Sin(half) / len;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	[Serializable]
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 position => new Vector2(x, y);
		public Vector2 size => new Vector2(width, height);

		public static bool operator ==(Rect a, Rect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		public static bool operator !=(Rect a, Rect b) => !(a == b);
		public override bool Equals(object o) => o is Rect r && this == r;
		public override int GetHashCode() => x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);
	}

	[Serializable]
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color green => new Color(0f, 1f, 0f, 1f);

		/// <summary>
		/// The comparison is exact here, unlike Unity, where Color == compares the four channels
		/// approximately, as it does for vectors.
		/// </summary>
		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		public override bool Equals(object o) => o is Color c && this == c;
		public override int GetHashCode() => r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1);
	}

	[Serializable]
	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));

		private static byte ToByte(float v) => (byte)Math.Round(Mathf.Clamp01(v) * 255f);
	}

	public static class ColorUtility
	{
		/// <summary>Reads "#RGB", "#RRGGBB", "#RGBA" or "#RRGGBBAA"; on failure the colour is left at its default.</summary>
		public static bool TryParseHtmlString(string htmlString, out Color color)
		{
			color = default(Color);
			if (string.IsNullOrEmpty(htmlString))
			{
				return false;
			}
			string s = htmlString.Trim();
			// A string that does not start with '#' fails here, unlike Unity, which also accepts a
			// set of colour names such as "red".
			if (s[0] != '#')
			{
				return false;
			}
			string hex = s.Substring(1);
			if (hex.Length == 3 || hex.Length == 4)
			{
				string wide = "";
				foreach (char ch in hex)
				{
					wide += new string(ch, 2);
				}
				hex = wide;
			}
			if ((hex.Length != 6 && hex.Length != 8) ||
			    !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint value))
			{
				return false;
			}
			if (hex.Length == 6)
			{
				value = (value << 8) | 0xFF;
			}
			color = new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
			return true;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);

		public static float Clamp01(float v) => v < 0f ? 0f : (v > 1f ? 1f : v);
		public static int Clamp(int v, int min, int max) => v < min ? min : (v > max ? max : v);
		public static float Clamp(float v, float min, float max) => v < min ? min : (v > max ? max : v);
	}

	public static class Random
	{
		private static System.Random _random = new System.Random();

		/// <summary>
		/// The seeded sequence comes from System.Random, so the numbers differ from those Unity's
		/// own generator gives for the same seed.
		/// </summary>
		public static void InitState(int seed)
		{
			_random = new System.Random(seed);
		}

		/// <summary>The maximum is excluded, as in Unity's integer Range.</summary>
		public static int Range(int minInclusive, int maxExclusive)
		{
			return maxExclusive <= minInclusive ? minInclusive : _random.Next(minInclusive, maxExclusive);
		}
	}
}
