// Stand-in for UnityEngine.Time: the clock of the frame loop (Engine.cs). Frames have a fixed length
// (Engine.FrameSeconds); scaled time follows timeScale, unscaled and real time do not.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled length of this frame (the fixed step inside FixedUpdate).</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        internal static float fixedTime { get; set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>0 stops scaled time and physics; Update still runs.</summary>
        public static float timeScale { get; set; } = 1f;
    }
}
