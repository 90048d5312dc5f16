using System;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Writes caught exceptions to the log.
    /// </summary>
    public static class Logger
    {
        public static void LogException(Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }
    }
}
