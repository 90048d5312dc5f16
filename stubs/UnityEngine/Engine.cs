// Stands in for the Unity engine: the engine's own loop, which the Player and the tests drive.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop. A frame: input, Start for new scripts, Update, invokes, coroutines,
    /// LateUpdate, end-of-frame coroutines, then the destruction asked for during the frame.
    /// Exceptions thrown by scripts are logged and the loop goes on.
    /// </summary>
    public static class Engine
    {
        private static World _world = new World();
        private static readonly List<string> _errors = new List<string>();
        private static bool _quitRequested;
        private static bool _quit;
        private static bool _inFrame;
        private static int _mainThreadId = Thread.CurrentThread.ManagedThreadId;

        internal static World World
        {
            get { return _world; }
        }

        /// <summary>
        /// Set when the program called Application.Quit; the Player then quits.
        /// </summary>
        public static bool QuitRequested
        {
            get { return _quitRequested; }
        }

        /// <summary>
        /// Set once Quit has run.
        /// </summary>
        public static bool HasQuit
        {
            get { return _quit; }
        }

        public static int MainThreadId
        {
            get { return _mainThreadId; }
        }

        /// <summary>
        /// The errors logged since the last Reset (Debug.LogError and exceptions of scripts).
        /// </summary>
        public static string[] Errors
        {
            get
            {
                lock (_errors)
                {
                    return _errors.ToArray();
                }
            }
        }

        internal static void NoteError(string message)
        {
            lock (_errors)
            {
                _errors.Add(message);
            }
        }

        internal static void RequestQuit()
        {
            _quitRequested = true;
        }

        /// <summary>
        /// A fresh world: destroys every object, clears the engine's state, and points the data
        /// folders at dataRoot (persistent/, streaming/, prefs.json).
        /// </summary>
        public static void Reset(string dataRoot)
        {
            _world.DestroyAll();
            PlayerPrefs.Save();
            _world = new World();
            _mainThreadId = Thread.CurrentThread.ManagedThreadId;
            lock (_errors)
            {
                _errors.Clear();
            }
            _quitRequested = false;
            _quit = false;
            _inFrame = false;
            string root = Path.GetFullPath(dataRoot);
            Directory.CreateDirectory(root);
            Application.Reset(Path.Combine(root, "persistent"), Path.Combine(root, "streaming"));
            Directory.CreateDirectory(Application.persistentDataPath);
            Directory.CreateDirectory(Application.streamingAssetsPath);
            PlayerPrefs.Open(Path.Combine(root, "prefs.json"));
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            EventSystems.EventSystem.current = null;
        }

        /// <summary>
        /// Runs one frame.
        /// </summary>
        public static void RunFrame()
        {
            if (_inFrame)
            {
                throw new InvalidOperationException("RunFrame called from inside a frame");
            }
            _inFrame = true;
            try
            {
                Time.BeginFrame();
                Input.BeginFrame();
                World w = _world;
                Guard(w.RunUpdate);
                Guard(w.Invokes.Run);
                Guard(w.Coroutines.RunAfterUpdate);
                Guard(w.RunLateUpdate);
                Guard(w.Coroutines.RunEndOfFrame);
                Guard(w.RunPendingDestroys);
            }
            finally
            {
                _inFrame = false;
            }
        }

        private static void Guard(Action phase)
        {
            try
            {
                phase();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Runs frames until that much real time has passed, about targetFrameRate (60) a second.
        /// </summary>
        public static void RunFor(float seconds)
        {
            int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
            double budget = 1000.0 / fps;
            Stopwatch total = Stopwatch.StartNew();
            do
            {
                Stopwatch frame = Stopwatch.StartNew();
                RunFrame();
                double rest = budget - frame.Elapsed.TotalMilliseconds;
                double left = seconds * 1000.0 - total.Elapsed.TotalMilliseconds;
                if (rest > left)
                {
                    rest = left;
                }
                if (rest > 1.0)
                {
                    Thread.Sleep((int)rest);
                }
            }
            while (total.Elapsed.TotalSeconds < seconds && !_quit && !_quitRequested);
        }

        /// <summary>
        /// The application goes to the background (true) or comes back (false).
        /// </summary>
        public static void Pause(bool paused)
        {
            _world.SendToAll("OnApplicationPause", paused);
        }

        /// <summary>
        /// A scene was loaded: every live script gets OnLevelWasLoaded.
        /// </summary>
        public static void LevelWasLoaded(int level)
        {
            _world.SendToAll("OnLevelWasLoaded", level);
        }

        /// <summary>
        /// Ends the run: OnApplicationQuit to every live script, then everything is destroyed and
        /// the preferences are saved.
        /// </summary>
        public static void Quit()
        {
            if (_quit)
            {
                return;
            }
            _world.SendToAll("OnApplicationQuit", null);
            _world.DestroyAll();
            PlayerPrefs.Save();
            _quit = true;
        }

        /// <summary>
        /// The root objects of the scene, in order.
        /// </summary>
        public static GameObject[] SceneRoots()
        {
            return _world.Roots;
        }
    }
}
