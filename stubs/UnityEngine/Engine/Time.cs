// Stand-in for the Unity engine (UnityEngine): only the members this project calls.
// Time is advanced by the frame loop: 1/30 s per frame (scaled by timeScale).
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		internal const float kFrame = 1f / 30f;
		static float s_Time, s_DeltaTime, s_UnscaledTime, s_UnscaledDeltaTime, s_LevelLoadTime, s_RealBase, s_LastReal;
		static int s_FrameCount;
		static float s_TimeScale = 1f, s_FixedDeltaTime = 0.02f;
		static readonly Stopwatch s_FrameClock = Stopwatch.StartNew();
		internal static float s_FixedTime;
		internal static bool s_InFixedStep;

		public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }
		public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }
		public static float smoothDeltaTime { get { return s_DeltaTime; } }
		public static float unscaledTime { get { return s_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		public static float fixedDeltaTime { get { return s_FixedDeltaTime; } set { s_FixedDeltaTime = value > 0.0001f ? value : 0.0001f; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value < 0 ? 0 : value; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
		// The frame clock, plus the real time spent inside the current frame (so it never stands still in a loop).
		public static float realtimeSinceStartup
		{
			get { float v = s_RealBase + (float)s_FrameClock.Elapsed.TotalSeconds; if (v < s_LastReal) v = s_LastReal; s_LastReal = v; return v; }
		}

		internal static void BeginFrame()
		{
			s_FrameCount++;
			s_UnscaledDeltaTime = kFrame;
			s_UnscaledTime += kFrame;
			s_DeltaTime = kFrame * s_TimeScale;
			s_Time += s_DeltaTime;
			float real = realtimeSinceStartup;
			s_RealBase = real > s_UnscaledTime ? real : s_UnscaledTime;
			s_FrameClock.Restart();
		}
		internal static void LevelLoaded() { s_LevelLoadTime = s_Time; }
		internal static void Reset()
		{
			s_Time = s_DeltaTime = s_UnscaledTime = s_UnscaledDeltaTime = s_LevelLoadTime = s_RealBase = s_LastReal = s_FixedTime = 0;
			s_FrameCount = 0; s_TimeScale = 1f; s_FixedDeltaTime = 0.02f; s_InFixedStep = false;
			s_FrameClock.Restart();
		}
	}
}
