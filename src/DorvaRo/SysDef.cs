namespace DorvaRo
{
    /// <summary>
    /// Fixed settings of the program.
    /// </summary>
    public static class SysDef
    {
        /// <summary>
        /// The start nav document, relative to the resource server address.
        /// </summary>
        public const string START_DEFAULT_URL = "1/nav-index.js";

        /// <summary>
        /// Draws the frame rate and memory figures on screen when true.
        /// </summary>
        public static bool showSysInfo = false;
    }
}
