// Stand-in for UnityEngine.Quaternion (Unity engine API), for running the game's scripts without Unity.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Quaternion
	{
		public const float kEpsilon = 1E-06f;
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// Unity's order: Z first, then X, then Y (q = qY * qX * qZ); degrees.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public Vector3 eulerAngles
		{
			get
			{
				// Rotation matrix entries (R = Ry * Rx * Rz), in double for accuracy near +-90 degrees of pitch.
				double qx = x, qy = y, qz = z, qw = w;
				double m00 = 1 - 2 * (qy * qy + qz * qz), m02 = 2 * (qx * qz + qw * qy);
				double m10 = 2 * (qx * qy + qw * qz), m11 = 1 - 2 * (qx * qx + qz * qz), m12 = 2 * (qy * qz - qw * qx);
				double m20 = 2 * (qx * qz - qw * qy), m22 = 1 - 2 * (qx * qx + qy * qy);
				double cx = Math.Sqrt(m10 * m10 + m11 * m11);
				double ex = Math.Atan2(-m12, cx), ey, ez;
				if (cx > 1E-6) { ey = Math.Atan2(m02, m22); ez = Math.Atan2(m10, m11); }
				else { ez = 0.0; ey = Math.Atan2(-m20, m00); }
				return new Vector3(Wrap360(ex), Wrap360(ey), Wrap360(ez));
			}
			set { this = Euler(value); }
		}
		static float Wrap360(double radians)
		{
			float a = Mathf.Repeat((float)(radians * (180.0 / Math.PI)), 360f);
			return a >= 360f ? 0f : a;
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float m = axis.magnitude;
			if (m < Vector3.kEpsilon) return identity;
			double h = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(h) / m;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			// A zero forward vector gives identity here with no message. Unity also returns
			// identity but logs that the look rotation vector is zero.
			if (forward.sqrMagnitude < 1E-12f) return identity;
			Vector3 zA = forward.normalized;
			Vector3 xA = Vector3.Cross(upwards, zA);
			if (xA.sqrMagnitude < 1E-12f) return FromTo(Vector3.forward, zA);
			xA = xA.normalized;
			Vector3 yA = Vector3.Cross(zA, xA);
			return FromAxes(xA, yA, zA);
		}

		static Quaternion FromTo(Vector3 from, Vector3 to)
		{
			float d = Mathf.Clamp(Vector3.Dot(from, to), -1f, 1f);
			Vector3 axis = Vector3.Cross(from, to);
			if (axis.sqrMagnitude < 1E-12f) axis = d > 0f ? Vector3.up : (Math.Abs(from.y) < 0.9f ? Vector3.Cross(from, Vector3.up) : Vector3.Cross(from, Vector3.right));
			return AngleAxis((float)Math.Acos(d) * Mathf.Rad2Deg, axis);
		}

		// Quaternion of the rotation matrix whose columns are the rotated x, y, z axes.
		static Quaternion FromAxes(Vector3 X, Vector3 Y, Vector3 Z)
		{
			float m00 = X.x, m10 = X.y, m20 = X.z, m01 = Y.x, m11 = Y.y, m21 = Y.z, m02 = Z.x, m12 = Z.y, m22 = Z.z;
			float t = m00 + m11 + m22, s;
			Quaternion q;
			if (t > 0f) { s = MathF.Sqrt(t + 1f) * 2f; q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s); }
			else if (m00 > m11 && m00 > m22) { s = MathF.Sqrt(1f + m00 - m11 - m22) * 2f; q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
			else if (m11 > m22) { s = MathF.Sqrt(1f + m11 - m00 - m22) * 2f; q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s); }
			else { s = MathF.Sqrt(1f + m22 - m00 - m11) * 2f; q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s); }
			return Normalize(q);
		}

		static Quaternion Normalize(Quaternion q)
		{
			float m = MathF.Sqrt(Dot(q, q));
			if (m < Mathf.Epsilon) return identity;
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static float Angle(Quaternion a, Quaternion b)
		{
			float d = Math.Min(Math.Abs(Dot(a, b)), 1f);
			return d > 1f - kEpsilon ? 0f : (float)Math.Acos(d) * 2f * Mathf.Rad2Deg;
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = Dot(q, q);
			if (n < Mathf.Epsilon) return identity;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		// Takes the shorter way round and normalizes, as Unity does.
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			float u = 1f - t;
			return Normalize(new Quaternion(a.x * u + b.x * t, a.y * u + b.y * t, a.z * u + b.z * t, a.w * u + b.w * t));
		}


		public static Quaternion operator *(Quaternion l, Quaternion r)
		{
			return new Quaternion(
				l.w * r.x + l.x * r.w + l.y * r.z - l.z * r.y,
				l.w * r.y + l.y * r.w + l.z * r.x - l.x * r.z,
				l.w * r.z + l.z * r.w + l.x * r.y - l.y * r.x,
				l.w * r.w - l.x * r.x - l.y * r.y - l.z * r.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v' = v + 2w(u x v) + 2 u x (u x v), u = (x, y, z)
			float tx = 2f * (q.y * v.z - q.z * v.y), ty = 2f * (q.z * v.x - q.x * v.z), tz = 2f * (q.x * v.y - q.y * v.x);
			return new Vector3(
				v.x + q.w * tx + (q.y * tz - q.z * ty),
				v.y + q.w * ty + (q.z * tx - q.x * tz),
				v.z + q.w * tz + (q.x * ty - q.y * tx));
		}

		public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

		public override bool Equals(object other) { if (!(other is Quaternion)) return false; Quaternion q = (Quaternion)other; return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }

		public override string ToString() { return ToString("F1"); }
		public string ToString(string format)
		{
			CultureInfo c = CultureInfo.InvariantCulture;
			return "(" + x.ToString(format, c) + ", " + y.ToString(format, c) + ", " + z.ToString(format, c) + ", " + w.ToString(format, c) + ")";
		}
	}
}
