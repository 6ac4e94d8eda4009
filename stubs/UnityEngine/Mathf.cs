// Stand-in for UnityEngine.Mathf (Unity engine API), for running the game's scripts without Unity.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = 3.14159274f;
		public const float Rad2Deg = 57.29578f;
		public const float Deg2Rad = 0.0174532924f;
		public const float Epsilon = float.Epsilon;
		public const float Infinity = float.PositiveInfinity;
		public const float NegativeInfinity = float.NegativeInfinity;

		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int v) { return Math.Abs(v); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Round(float f) { return (float)Math.Round(f); }

		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Min(params float[] values) { if (values.Length == 0) return 0f; float m = values[0]; for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i]; return m; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Max(params float[] values) { if (values.Length == 0) return 0f; float m = values[0]; for (int i = 1; i < values.Length; i++) if (values[i] > m) m = values[i]; return m; }

		public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
		public static int Clamp(int value, int min, int max) { return value < min ? min : (value > max ? max : value); }
		public static float Clamp01(float value) { return value < 0f ? 0f : (value > 1f ? 1f : value); }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length); }
		public static float DeltaAngle(float current, float target) { float d = Repeat(target - current, 360f); if (d > 180f) d -= 360f; return d; }

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) { return SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime); }
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed) { return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime); }
		// Critically damped spring, as Unity's (Game Programming Gems 4, 1.10).
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime, xd = omega * deltaTime;
			float exp = 1f / (1f + xd + 0.48f * xd * xd + 0.235f * xd * xd * xd);
			float change = current - target, original = target, maxChange = maxSpeed * smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float result = target + (change + temp) * exp;
			if (original - current > 0f == result > original) { result = original; currentVelocity = deltaTime > 0f ? (result - original) / deltaTime : 0f; }
			return result;
		}
	}
}
