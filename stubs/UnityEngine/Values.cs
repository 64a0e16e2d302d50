// Stand-in for UnityEngine's Mathf, Random, Color, Rect, LayerMask, Resolution and Ray (Unity can't be had here): written from Unity's documented behaviour.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// The math helpers forward to System.MathF, Random draws from one shared System.Random, and
	/// the other types only hold values.
	/// </summary>
	public static class Mathf
	{
		public const float PI = MathF.PI;
		internal const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : value > max ? max : value;
		}

		internal static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		public static float Abs(float f) { return MathF.Abs(f); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Cos(float f) { return MathF.Cos(f); }
		internal static float Tan(float f) { return MathF.Tan(f); }
		public static float Atan(float f) { return MathF.Atan(f); }
		public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }
		internal static float Sqrt(float f) { return MathF.Sqrt(f); }
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (float)rng.NextDouble() * (max - min);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : rng.Next(min, max);
		}
	}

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

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1f;
		}

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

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
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask(int value)
		{
			return new LayerMask { value = value };
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public struct Ray
	{
		Vector3 dir;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			dir = direction.normalized;
		}

		/// <summary>
		/// Origin and direction are read-only here, while Unity's Ray lets both be set and
		/// normalizes the direction when it is set.
		/// </summary>
		internal Vector3 origin { get; }

		public Vector3 direction
		{
			get { return dir; }
		}
	}
}
