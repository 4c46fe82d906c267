// A stand-in for the Unity engine: the vector, rotation, colour and number types that the
// scripts call. The math is handed on to System.Numerics.
using System;
using System.Globalization;
using N = System.Numerics;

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
		
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		
		internal N.Vector3 v { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
		
		public float magnitude { get { return v.Length(); } }
		
		// A vector too short to have a direction gives the zero vector, not NaN.
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : new Vector3(); } }
		
		public static Vector3 operator +(Vector3 a, Vector3 b) { return From(a.v + b.v); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return From(a.v - b.v); }
		public static Vector3 operator *(Vector3 a, float s) { return From(a.v * s); }
		public static Vector3 operator *(float s, Vector3 a) { return From(a.v * s); }
		public static Vector3 operator /(Vector3 a, float s) { return From(a.v / s); }
		
		// t is clamped to 0..1.
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return From(N.Vector3.Lerp(a.v, b.v, Math.Clamp(t, 0, 1)));
		}
		
		// In degrees; 0 when either vector is zero.
		public static float Angle(Vector3 a, Vector3 b)
		{
			float d = a.magnitude * b.magnitude;
			return d < 1e-10f ? 0 : (float)(Math.Acos(Math.Clamp(Dot(a, b) / d, -1, 1)) * 180 / Math.PI);
		}
		
		public static Vector3 Cross(Vector3 a, Vector3 b) { return From(N.Vector3.Cross(a.v, b.v)); }
		public static float Dot(Vector3 a, Vector3 b) { return N.Vector3.Dot(a.v, b.v); }
		public static float Distance(Vector3 a, Vector3 b) { return N.Vector3.Distance(a.v, b.v); }
		
		// Onto a zero vector gives zero.
		public static Vector3 Project(Vector3 a, Vector3 onto)
		{
			float d = Dot(onto, onto);
			return d < 1e-10f ? new Vector3() : onto * (Dot(a, onto) / d);
		}
		
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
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
		
		public float magnitude { get { return MathF.Sqrt(x * x + y * y); } }
		
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float s) { return new Vector2(a.x * s, a.y * s); }
	}
	
	public struct Quaternion
	{
		internal N.Quaternion q;
		
		internal static readonly Quaternion identity = new Quaternion { q = N.Quaternion.Identity };
		
		// The rotation that turns the z axis to forward and the y axis to upwards (made
		// perpendicular to forward).
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, -forward.v, upwards.v)) };
		}
		
		// t is clamped to 0..1; the result is normalized.
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { q = N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)) };
		}
		
		internal Vector3 Rotate(Vector3 v) { return Vector3.From(N.Vector3.Transform(v.v, q)); }
	}
	
	public struct Color
	{
		public float r, g, b, a;
		
		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
	
	public static class Mathf
	{
		public const float PI = MathF.PI;
		public static float Sqrt(float f) { return MathF.Sqrt(f); }
		public static float Cos(float f) { return MathF.Cos(f); }
		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }
		public static int Abs(int i) { return Math.Abs(i); }
	}
	
	public static class Random
	{
		static System.Random random = new System.Random();
		
		public static void InitState(int seed) { random = new System.Random(seed); }
		
		// The maximum is excluded.
		public static int Range(int min, int max) { return random.Next(min, max); }
	}
}
