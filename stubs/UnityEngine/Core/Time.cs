// Stand-in for Unity's UnityEngine.Time: plain, only what the game calls (driven by Engine.Frame).
namespace UnityEngine
{
    public sealed class Time
    {
        /// <summary>
        /// Frame count and fixed time have no public getters here, unlike Unity's Time.frameCount
        /// and Time.fixedTime.
        /// </summary>
        internal static double s_Time, s_UnscaledTime, s_SinceLevelLoad, s_FixedTime;
        internal static float s_DeltaTime, s_UnscaledDeltaTime, s_TimeScale = 1f, s_FixedDeltaTime = 0.02f;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;

        internal static void ResetAll()
        {
            s_Time = s_UnscaledTime = s_SinceLevelLoad = s_FixedTime = 0;
            s_DeltaTime = s_UnscaledDeltaTime = 0f;
            s_TimeScale = 1f; s_FixedDeltaTime = 0.02f; s_FrameCount = 0; s_InFixedStep = false;
        }

        /// <summary>Inside FixedUpdate (and the physics step) this reads fixedDeltaTime, as in Unity.</summary>
        public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float time { get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); } }
        public static float timeSinceLevelLoad { get { return (float)s_SinceLevelLoad; } }
        public static float timeScale
        {
            get { return s_TimeScale; }
            set
            {
                if (value < 0f || value > 100f) { Debug.LogError("Time.timeScale is out of range: " + value); return; }
                s_TimeScale = value;
            }
        }
        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value < 0.0001f ? 0.0001f : value; }
        }
    }
}
