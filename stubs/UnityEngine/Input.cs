// Stands in for the Unity engine: UnityEngine.Input, fed by the Player's commands and by tests.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keys and named controller buttons. A press asked for by PressKey/PressButton is down
    /// during the next frame and up during the frame after. Axes hold what SetAxis gave them.
    /// </summary>
    public sealed class Input
    {
        private static readonly object _lock = new object();
        private static List<string> _queued = new List<string>();
        private static Dictionary<string, int> _downFrame = new Dictionary<string, int>();
        private static Dictionary<string, float> _axes = new Dictionary<string, float>();

        internal static void Reset()
        {
            lock (_lock)
            {
                _queued = new List<string>();
                _downFrame = new Dictionary<string, int>();
                _axes = new Dictionary<string, float>();
            }
        }

        /// <summary>
        /// Presses a key for one frame: down during the next frame, up the frame after.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            Queue("key:" + key);
        }

        /// <summary>
        /// Presses a named controller button for one frame: down during the next frame, up the frame after.
        /// </summary>
        public static void PressButton(string buttonName)
        {
            Queue("button:" + buttonName);
        }

        /// <summary>
        /// Sets the value GetAxis answers for the axis until it is set again.
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            lock (_lock)
            {
                _axes[axisName] = value;
            }
        }

        private static void Queue(string name)
        {
            lock (_lock)
            {
                _queued.Add(name);
            }
        }

        internal static void BeginFrame()
        {
            lock (_lock)
            {
                foreach (string name in _queued)
                {
                    _downFrame[name] = Time.frameCount;
                }
                _queued.Clear();
            }
        }

        private static bool IsDown(string name)
        {
            lock (_lock)
            {
                int f;
                return _downFrame.TryGetValue(name, out f) && f == Time.frameCount;
            }
        }

        private static bool IsUp(string name)
        {
            lock (_lock)
            {
                int f;
                return _downFrame.TryGetValue(name, out f) && f == Time.frameCount - 1;
            }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return IsDown("key:" + key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return IsUp("key:" + key);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return IsDown("button:" + buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return IsUp("button:" + buttonName);
        }

        public static float GetAxis(string axisName)
        {
            lock (_lock)
            {
                float v;
                return _axes.TryGetValue(axisName, out v) ? v : 0f;
            }
        }
    }
}
