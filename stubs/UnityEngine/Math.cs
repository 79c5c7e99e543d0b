// Stands in for the game engine: vectors, rotations, colours and the maths helpers.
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

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float magnitude { get { return System.MathF.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp(t, 0f, 1f);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	// Euler angles turn z first, then x, then y, in degrees.
	public struct Quaternion
	{
		internal N.Quaternion q;

		public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }

		public static Quaternion Euler(Vector3 e)
		{
			float r = Mathf.PI / 180f;
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(e.y * r, e.x * r, e.z * r) };
		}

		public static Quaternion Inverse(Quaternion a)
		{
			return new Quaternion { q = N.Quaternion.Inverse(a.q) };
		}

		public Vector3 eulerAngles
		{
			get
			{
				float d = 180f / Mathf.PI;
				Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * Vector3.right;
				float x = System.MathF.Asin(Mathf.Clamp(-f.y, -1f, 1f)) * d;
				return new Vector3(Wrap(x), Wrap(System.MathF.Atan2(f.x, f.z) * d), Wrap(System.MathF.Atan2(r.y, u.y) * d));
			}
		}

		static float Wrap(float a)
		{
			return (a % 360f + 360f) % 360f;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion { q = a.q * b.q };
		}

		public static Vector3 operator *(Quaternion a, Vector3 v)
		{
			N.Vector3 w = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
			return new Vector3(w.X, w.Y, w.Z);
		}
	}

	public static class Mathf
	{
		public const float PI = 3.14159274f;

		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Sin(float f) { return System.MathF.Sin(f); }

		public static float Clamp(float value, float min, float max)
		{
			return System.Math.Clamp(value, min, max);
		}

		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp(t, 0f, 1f);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		public static float Range(float min, float max)
		{
			// max is never reached here, since NextDouble stays below 1; Unity's float Range can
			// return max.
			return min + (float)rng.NextDouble() * (max - min);
		}

		// max is exclusive.
		public static int Range(int min, int max)
		{
			return rng.Next(min, max);
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do
				{
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				} while (v.magnitude > 1f);
				return v;
			}
		}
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

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp(t, 0f, 1f);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	// Labels here keep only their text.
	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
	}

	public struct LayerMask
	{
		public int value;
	}
}
