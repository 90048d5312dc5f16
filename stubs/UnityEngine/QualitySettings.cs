// Stands in for the Unity engine: UnityEngine.QualitySettings and QualityLevel.
namespace UnityEngine
{
    /// <summary>
    /// The quality levels of the project.
    /// </summary>
    public enum QualityLevel
    {
        Fastest = 0,
        Fast = 1,
        Simple = 2,
        Good = 3,
        Beautiful = 4,
        Fantastic = 5
    }

    /// <summary>
    /// The chosen quality level and anti-aliasing, kept as set.
    /// </summary>
    public sealed class QualitySettings : Object
    {
        private static int _level = (int)QualityLevel.Good;

        public static int antiAliasing { get; set; }

        public static void SetQualityLevel(int index)
        {
            _level = index;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            _level = index;
        }
    }
}
