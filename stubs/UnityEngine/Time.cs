// Stand-in for UnityEngine.Time (Unity engine API): advanced by the host's frames (Engine.Frame).
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Sums host frame steps, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
			frameCount++;
		}

		internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; timeScale = 1f; frameCount = 0; }
	}
}
