// Stands in for the Unity engine: UnityEngine.Time, following the real clock.
using System.Diagnostics;

namespace UnityEngine
{
    /// <summary>
    /// Frame time from the real clock: time and deltaTime are fixed for the frame (and scaled by
    /// timeScale), realtimeSinceStartup reads the clock.
    /// </summary>
    public class Time
    {
        private static Stopwatch _clock = Stopwatch.StartNew();
        private static float _time;
        private static float _deltaTime;
        private static float _unscaledTime;
        private static float _unscaledDeltaTime;
        private static float _lastReal;
        private static int _frameCount;
        private static float _timeScale = 1f;

        public static float time
        {
            get { return _time; }
        }

        public static float deltaTime
        {
            get { return _deltaTime; }
        }

        public static float unscaledTime
        {
            get { return _unscaledTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)_clock.Elapsed.TotalSeconds; }
        }

        public static int frameCount
        {
            get { return _frameCount; }
        }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value; }
        }

        public static float maximumDeltaTime
        {
            get { return 1f / 3f; }
        }

        internal static void Reset()
        {
            _clock = Stopwatch.StartNew();
            _time = 0f;
            _deltaTime = 0f;
            _unscaledTime = 0f;
            _unscaledDeltaTime = 0f;
            _lastReal = 0f;
            _frameCount = 0;
            _timeScale = 1f;
        }

        /// <summary>
        /// Starts a frame: the first frame has a delta of 0.02 s, later ones the clock's, at most
        /// maximumDeltaTime.
        /// </summary>
        internal static void BeginFrame()
        {
            float now = realtimeSinceStartup;
            float delta = _frameCount == 0 ? 0.02f : now - _lastReal;
            if (delta > maximumDeltaTime)
            {
                delta = maximumDeltaTime;
            }
            _lastReal = now;
            _frameCount++;
            _unscaledDeltaTime = delta;
            _unscaledTime += delta;
            _deltaTime = delta * _timeScale;
            _time += _deltaTime;
        }
    }
}
