// Stands in for the Unity engine: UnityEngine.Debug, writing the log to standard output.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The log: one line each on standard output; errors and warnings carry a prefix.
    /// Errors are also kept by Engine for tests to read.
    /// </summary>
    public sealed class Debug
    {
        public static void Log(object message)
        {
            Write("", message);
        }

        public static void Log(object message, Object context)
        {
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write("Warning: ", message);
        }

        public static void LogError(object message)
        {
            Engine.NoteError(message == null ? "Null" : message.ToString());
            Write("Error: ", message);
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogException(Exception exception)
        {
            LogError(exception == null ? "Null" : exception.GetType().FullName + ": " + exception.Message + "\n" + exception.StackTrace);
        }

        private static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(prefix + text.Replace("\r", "").Replace("\n", " | "));
        }
    }
}
