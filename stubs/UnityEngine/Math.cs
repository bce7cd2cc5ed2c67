// Stand-in for the Unity engine's math types (UnityEngine): vectors, rotations, Mathf, Random and Color,
// with the members that the scripts call. System.Numerics does the rotation arithmetic; angles follow
// Unity's order (z, then x, then y) and its 0 to 360 degrees.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero => new Vector2 ();
		public static Vector2 operator * (Vector2 a, float d) => new Vector2 (a.x * d, a.y * d);
		public static Vector2 operator / (Vector2 a, float d) => new Vector2 (a.x / d, a.y / d);
		public static float Distance (Vector2 a, Vector2 b) => Vector3.Distance (a, b);
		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta) => Vector3.MoveTowards (current, target, maxDistanceDelta);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		/// <summary>
		/// Any index other than 0 or 1 gives z here, unlike Unity, which throws for an index
		/// outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);

		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}

		internal N.Vector3 n => new N.Vector3 (x, y, z);
		internal static Vector3 From (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
	}

	public struct Quaternion
	{
		const float degree = MathF.PI / 180;
		public float x, y, z, w;

		Quaternion (N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }

		N.Quaternion n => new N.Quaternion (x, y, z, w);
		public static Quaternion identity => new Quaternion { w = 1 };

		public static Quaternion Euler (float x, float y, float z) => new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * degree, x * degree, z * degree));

		public Vector3 eulerAngles => new Vector3 (
			Degrees (MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
			Degrees (MathF.Atan2 (2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
			Degrees (MathF.Atan2 (2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));

		static float Degrees (float radians) => (radians / degree + 360) % 360;

		/// <summary>Forward along forward, up as near upwards as it goes; another up where the two are parallel.</summary>
		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards)
		{
			var f = N.Vector3.Normalize (forward.n);
			var r = N.Vector3.Cross (upwards.n, f);
			if (r.LengthSquared () < 1e-9f)
				r = N.Vector3.Cross (N.Vector3.UnitX, f);
			if (r.LengthSquared () < 1e-9f)
				r = N.Vector3.Cross (N.Vector3.UnitY, f);
			r = N.Vector3.Normalize (r);
			var u = N.Vector3.Cross (f, r);
			return new Quaternion (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new Quaternion (N.Quaternion.Slerp (a.n, b.n, Math.Clamp (t, 0, 1)));
		public static Vector3 operator * (Quaternion q, Vector3 v) => Vector3.From (N.Vector3.Transform (v.n, q.n));
	}

	public static class Mathf
	{
		public static float Sin (float f) => MathF.Sin (f);
		public static float Cos (float f) => MathF.Cos (f);
		public static float Tan (float f) => MathF.Tan (f);
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		/// <summary>A float from min to max, max included.</summary>
		public static float RandomRange (float min, float max) => min + (max - min) * random.Next (1000001) / 1000000f;
		/// <summary>An int from min to max, max excluded.</summary>
		public static int RandomRange (int min, int max) => random.Next (min, max);
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color red => new Color { r = 1, a = 1 };
		public static Color black => new Color { a = 1 };
	}
}
