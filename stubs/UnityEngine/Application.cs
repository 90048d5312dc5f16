// Stands in for the Unity engine: UnityEngine.Application.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The application: an Android player whose data folders lie under the Player's data folder.
    /// Quit only asks; the Player ends the run.
    /// </summary>
    public class Application
    {
        private static string _persistentDataPath = "";
        private static string _streamingAssetsPath = "";

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static string persistentDataPath
        {
            get { return _persistentDataPath; }
        }

        public static string streamingAssetsPath
        {
            get { return _streamingAssetsPath; }
        }

        public static int targetFrameRate { get; set; }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static string version
        {
            get { return "1.0.0"; }
        }

        public static void Quit()
        {
            Engine.RequestQuit();
        }

        internal static void Reset(string persistent, string streaming)
        {
            _persistentDataPath = persistent.Replace('\\', '/');
            _streamingAssetsPath = streaming.Replace('\\', '/');
            targetFrameRate = -1;
        }
    }
}
