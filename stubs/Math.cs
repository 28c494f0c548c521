// Stand-in for Unity's math types: vectors, a rotation kept as Euler angles, Rect, the GUI matrix,
// Mathf, Random and Color.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => Mathf.Sqrt(sqrMagnitude);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public void Normalize()
		{
			this = normalized;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01(t);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);

		public override string ToString()
		{
			return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>A rotation, kept as its Euler angles (applied z, then x, then y, as in Unity).</summary>
	public struct Quaternion
	{
		/// <summary>
		/// The angles are kept as given, so Quaternion.Euler(370, 0, 0).eulerAngles reads 370 here,
		/// where Unity gives the equivalent angle between 0 and 360.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion();

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { eulerAngles = euler };
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float ax = q.eulerAngles.x * Mathf.Deg2Rad, ay = q.eulerAngles.y * Mathf.Deg2Rad, az = q.eulerAngles.z * Mathf.Deg2Rad;
			v = new Vector3(v.x * MathF.Cos(az) - v.y * MathF.Sin(az), v.x * MathF.Sin(az) + v.y * MathF.Cos(az), v.z);
			v = new Vector3(v.x, v.y * MathF.Cos(ax) - v.z * MathF.Sin(ax), v.y * MathF.Sin(ax) + v.z * MathF.Cos(ax));
			return new Vector3(v.x * MathF.Cos(ay) + v.z * MathF.Sin(ay), v.y, -v.x * MathF.Sin(ay) + v.z * MathF.Cos(ay));
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	/// <summary>Only translation and scale: all that the GUI matrix takes here.</summary>
	public struct Matrix4x4
	{
		public Vector3 translation, scale;

		public static Matrix4x4 identity => new Matrix4x4 { scale = new Vector3(1, 1, 1) };

		/// <summary>
		/// The rotation argument is dropped here, unlike Unity, where TRS builds the rotation into
		/// the matrix.
		/// </summary>
		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			return new Matrix4x4 { translation = position, scale = scale };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color green => new Color { g = 1, a = 1 };
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = MathF.PI / 180;
		public const float Rad2Deg = 180 / MathF.PI;

		public static float Sqrt(float f) => MathF.Sqrt(f);
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
		public static float Round(float f) => MathF.Round(f, MidpointRounding.ToEven);
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0, 1);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;

		/// <summary>Lerps the shortest way round the circle.</summary>
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = Repeat(b - a, 360);
			if (delta > 180)
				delta -= 360;
			return a + delta * Clamp01(t);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>An int from min up to, but not including, max.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
		public static int RandomRange(int min, int max) => Range(min, max);
	}
}
