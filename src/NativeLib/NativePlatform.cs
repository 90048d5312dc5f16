using System.Diagnostics;

namespace NativeLib.Core
{
    /// <summary>
    /// What the platform tells about the running program.
    /// </summary>
    public static class NativePlatform
    {
        /// <summary>
        /// The memory the program uses, in MB.
        /// </summary>
        public static int MemoryUsage()
        {
            using (Process process = Process.GetCurrentProcess())
            {
                return (int)(process.WorkingSet64 / (1024 * 1024));
            }
        }
    }
}
