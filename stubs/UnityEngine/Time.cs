// Stand-in for Unity's engine API: Time (a fixed step) and Screen (a fixed size).
namespace UnityEngine
{
	/// <summary>
	/// Each frame lasts a fixed 0.02 seconds and the screen is 1280 by 720, where Unity measures
	/// both.
	/// </summary>
	public static class Time
	{
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return 0.02f * timeScale; } }
		public static float unscaledDeltaTime { get { return 0.02f; } }
		static double scaled, unscaled;
		public static float time { get { return (float)scaled; } }
		public static float unscaledTime { get { return (float)unscaled; } }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			scaled += (double)timeScale * 0.02;
			unscaled += 0.02;
		}
		internal static void Reset()
		{
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			scaled = unscaled = 0;
			frameCount = 0;
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
