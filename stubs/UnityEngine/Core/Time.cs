// Stand-in for UnityEngine.Time: the clock that the frame loop (Engine.RunFrame) advances. Each frame
// lasts Engine.frameTime of real time; game time runs timeScale times as fast. Inside FixedUpdate,
// time and deltaTime give the fixed step's values, as in Unity.
using System;

namespace UnityEngine
{
	public static class Time
	{
		static double s_Time, s_UnscaledTime, s_FixedTime, s_LevelLoadTime;
		static float s_DeltaTime, s_UnscaledDeltaTime;
		static float s_TimeScale = 1f;
		static float s_FixedDeltaTime = 0.02f;
		static bool s_InFixedStep;

		public static float time { get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); } }
		public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }
		public static float unscaledTime { get { return (float)s_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		public static float fixedTime { get { return (float)s_FixedTime; } }
		public static float timeSinceLevelLoad { get { return (float)((s_InFixedStep ? s_FixedTime : s_Time) - s_LevelLoadTime); } }
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = Math.Max(0f, value); }
		}

		public static float fixedDeltaTime
		{
			get { return s_FixedDeltaTime; }
			set { s_FixedDeltaTime = Math.Max(0.0001f, value); }
		}

		/// <summary>Starts a frame that lasts realSeconds of real time.</summary>
		internal static void BeginFrame(float realSeconds)
		{
			frameCount++;
			s_UnscaledDeltaTime = realSeconds;
			s_UnscaledTime += realSeconds;
			s_DeltaTime = realSeconds * s_TimeScale;
			s_Time += s_DeltaTime;
		}

		/// <summary>Enters the next fixed step if game time has reached it; false once fixed time has caught up.</summary>
		internal static bool NextFixedStep()
		{
			if (s_FixedTime + s_FixedDeltaTime > s_Time + 1e-7)
			{
				s_InFixedStep = false;
				return false;
			}
			s_FixedTime += s_FixedDeltaTime;
			s_InFixedStep = true;
			return true;
		}

		internal static void LevelLoaded() { s_LevelLoadTime = s_Time; }
	}
}
