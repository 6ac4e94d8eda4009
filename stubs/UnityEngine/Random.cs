// Stand-in for UnityEngine.Random (Unity engine API), for running the game's scripts without Unity.

namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		public static float value { get { return (float)rng.NextDouble(); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		// max is exclusive; with min > max the result lies in (max, min], as in Unity.
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return rng.Next(min, max);
			return max + 1 + rng.Next(0, min - max);
		}
	}
}
