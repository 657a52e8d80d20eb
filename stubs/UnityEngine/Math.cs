// A plain stand-in of the Unity engine's value types: only the members that MotorBike_Engine.cs
// and the example call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude
		{
			get { return (float) Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator - (Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0, 0, 0, 1); }
		}

		// Angles in degrees, turned about z first, then x, then y.
		public static Quaternion Euler (float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		static Quaternion Axis (float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float) Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float) Math.Cos(half));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Prints bare invariant numbers, unlike Unity's Rect, which labels each field with two
		/// decimals.
		/// </summary>
		public override string ToString ()
		{
			return FormattableString.Invariant($"({x}, {y}, {width}, {height})");
		}
	}

	public static class Mathf
	{
		public static float Abs (float f)
		{
			return Math.Abs(f);
		}

		public static int FloorToInt (float f)
		{
			return (int) Math.Floor(f);
		}
	}
}
