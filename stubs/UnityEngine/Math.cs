// Stand-in for UnityEngine's math types (Vector2/Vector3/Quaternion/Color/Rect/Mathf/Random),
// written from the callers: only the members the game's code (and the Transform stand-in) calls,
// each doing the math as Unity defines it (left-handed, Y up, angles in degrees).
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized {
			get {
				float m = magnitude;
				return m > 1e-5f ? this * (1f / m) : zero;
			}
		}

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		// t is clamped to 0..1
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		// The vectors are directions: the direction turns by the angle between them, the length goes linearly.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			float la = a.magnitude, lb = b.magnitude;
			if (la < 1e-5f || lb < 1e-5f) return Lerp(a, b, t);
			Vector3 da = a * (1f / la), db = b * (1f / lb);
			float angle = MathF.Acos(Math.Clamp(Dot(da, db), -1f, 1f));
			if (angle < 1e-5f) return Lerp(a, b, t);
			Vector3 axis = Cross(da, db);
			if (Dot(axis, axis) < 1e-12f) axis = Cross(da, MathF.Abs(da.x) < 0.9f ? right : up); // opposite: any perpendicular
			Vector3 dir = Quaternion.AngleAxis(angle * t * (180f / MathF.PI), axis) * da;
			return dir * (la + (lb - la) * t);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		// approximately equal, as Unity: squared distance under 1e-5 squared
		public static bool operator ==(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return Dot(d, d) < 1e-5f * 1e-5f;
		}
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// z degrees about z, then x about x, then y about y (all world axes): q = qy * qx * qz
		public static Quaternion Euler(float x, float y, float z) {
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		// the angles Euler would take to give this rotation, each in 0..360
		public Vector3 eulerAngles {
			get {
				double n = (double)x * x + (double)y * y + (double)z * z + (double)w * w;
				double s = n > 0 ? 2 / n : 0;
				// entries of the rotation matrix R = Ry * Rx * Rz
				double m00 = 1 - s * (y * y + z * z), m02 = s * (x * z + w * y);
				double m10 = s * (x * y + w * z), m11 = 1 - s * (x * x + z * z), m12 = s * (y * z - w * x);
				double m20 = s * (x * z - w * y), m22 = 1 - s * (x * x + y * y);
				double ex, ey, ez;
				if (Math.Abs(m12) < 0.999999) {
					ex = Math.Asin(-m12);
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				} else { // looking straight up or down: z folds into y
					ex = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
					ey = Math.Atan2(-m20, m00);
					ez = 0;
				}
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
		}
		static float Wrap(double rad) {
			float d = (float)(rad * 180.0 / Math.PI % 360.0);
			if (d < 0f) d += 360f;
			if (d >= 360f || d == 0f) d = 0f; // also -0 to 0
			return d;
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			Vector3 n = axis.normalized;
			if (n == Vector3.zero) return identity;
			float h = angle * MathF.PI / 360f, s = MathF.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, MathF.Cos(h));
		}

		public static Quaternion Inverse(Quaternion q) {
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n <= 0f) return identity;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		// z axis along forward, y axis as near Vector3.up as it can be
		public static Quaternion LookRotation(Vector3 forward) {
			Vector3 fz = forward.normalized;
			if (fz == Vector3.zero) return identity;
			Vector3 fx = Vector3.Cross(Vector3.up, fz);
			if (Vector3.Dot(fx, fx) < 1e-12f) fx = Vector3.right; // looking straight up or down
			fx = fx.normalized;
			Vector3 fy = Vector3.Cross(fz, fx);
			// the matrix with columns fx, fy, fz, as a quaternion
			float m00 = fx.x, m01 = fy.x, m02 = fz.x, m10 = fx.y, m11 = fy.y, m12 = fz.y, m20 = fx.z, m21 = fy.z, m22 = fz.z;
			float tr = m00 + m11 + m22, s;
			if (tr > 0f) {
				s = MathF.Sqrt(tr + 1f) * 2f;
				return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4f);
			} else if (m00 > m11 && m00 > m22) {
				s = MathF.Sqrt(1f + m00 - m11 - m22) * 2f;
				return new Quaternion(s / 4f, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				s = MathF.Sqrt(1f + m11 - m00 - m22) * 2f;
				return new Quaternion((m01 + m10) / s, s / 4f, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				s = MathF.Sqrt(1f + m22 - m00 - m11) * 2f;
				return new Quaternion((m02 + m20) / s, (m12 + m21) / s, s / 4f, (m10 - m01) / s);
			}
		}

		static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		static Quaternion Normalize(Quaternion q) {
			float m = MathF.Sqrt(Dot(q, q));
			return m < 1e-9f ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		// straight blend along the shorter way, normalized; t is clamped to 0..1
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
		}

		// constant turning speed along the shorter way; t is clamped to 0..1
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			a = Normalize(a); b = Normalize(b);
			float d = Dot(a, b);
			if (d < 0f) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); d = -d; }
			if (d > 0.9995f) return Lerp(a, b, t);
			float th = MathF.Acos(Math.Min(d, 1f)), sn = MathF.Sin(th);
			float wa = MathF.Sin((1f - t) * th) / sn, wb = MathF.Sin(t * th) / sn;
			return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		}

		// b first, then a
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// v turned by q
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; this.a = 1f; }

		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
	}

	// Seedable and deterministic: xorshift128, seeded by InitState; the seed is 0 until a caller sets one.
	public static class Random {
		static uint s0, s1, s2, s3;
		static int seedValue;

		static Random() { InitState(0); }

		public static void InitState(int seed) {
			seedValue = seed;
			s0 = (uint)seed;
			s1 = 1812433253u * (s0 ^ (s0 >> 30)) + 1u;
			s2 = 1812433253u * (s1 ^ (s1 >> 30)) + 2u;
			s3 = 1812433253u * (s2 ^ (s2 >> 30)) + 3u;
		}

		[Obsolete("Deprecated. Use InitState() function or Random.state property instead.")]
		public static int seed { get { return seedValue; } set { InitState(value); } }

		static uint Next() {
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// min inclusive, max exclusive (min when they are equal; when min > max, a value in (max, min])
		public static int Range(int min, int max) {
			if (min < max) return (int)(min + (long)(Next() % (ulong)((long)max - min)));
			if (min > max) return (int)(min - (long)(Next() % (ulong)((long)min - max)));
			return min;
		}

		// both ends inclusive
		public static float Range(float min, float max) {
			float t = (Next() >> 8) / 16777215f;
			return min + (max - min) * t;
		}

		[Obsolete("Random.RandomRange is obsolete. Use Random.Range instead.")]
		public static int RandomRange(int min, int max) { return Range(min, max); }
	}
}
