// Stand-in for the Unity engine: Time, advanced by EngineLoop.Frame.
namespace UnityEngine
{
    public static class Time
    {
        static float frameDeltaTime;
        static float frameUnscaledDeltaTime;
        static float timeValue;
        static float unscaledTimeValue;
        static float fixedTimeValue;
        static float realtime;
        static float levelLoadTime;
        static bool inFixedStep;
        static float timeScaleValue = 1f;

        public static float timeScale
        {
            get { return timeScaleValue; }
            set { timeScaleValue = value < 0f ? 0f : value; }
        }

        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDeltaTime;
        public static float unscaledDeltaTime => frameUnscaledDeltaTime;
        /// <summary>
        /// Returns the raw scaled frame delta, unlike Unity, where smoothDeltaTime is smoothed over
        /// recent frames.
        /// </summary>
        public static float smoothDeltaTime => frameDeltaTime;
        public static float time => inFixedStep ? fixedTimeValue : timeValue;
        public static float unscaledTime => unscaledTimeValue;
        public static float fixedTime => fixedTimeValue;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        /// <summary>
        /// Sum of the unscaled deltas passed to BeginFrame, so it holds still within a frame,
        /// unlike Unity, which reads a real clock on each call.
        /// </summary>
        public static float realtimeSinceStartup => realtime;
        public static double realtimeSinceStartupAsDouble => realtime;
        public static double timeAsDouble => time;
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static int frameCount { get; private set; }
        public static bool inFixedTimeStep => inFixedStep;

        internal static void BeginFrame(float unscaledDelta)
        {
            frameCount++;
            frameUnscaledDeltaTime = unscaledDelta;
            frameDeltaTime = System.Math.Min(unscaledDelta, maximumDeltaTime) * timeScaleValue;
            realtime += unscaledDelta;
            unscaledTimeValue += unscaledDelta;
            timeValue += frameDeltaTime;
        }

        // True while another fixed step fits into the time already advanced; the step's Time.time/deltaTime are the fixed ones.
        internal static bool BeginFixedStep()
        {
            if (fixedDeltaTime <= 0f || fixedTimeValue + fixedDeltaTime > timeValue + 1E-05f)
            {
                return false;
            }
            fixedTimeValue += fixedDeltaTime;
            inFixedStep = true;
            return true;
        }

        internal static void EndFixedStep()
        {
            inFixedStep = false;
        }

        internal static void MarkLevelLoad()
        {
            levelLoadTime = timeValue;
        }
    }
}
