// Stands in for the Unity engine: UnityEngine.Screen, the headset's display size.
namespace UnityEngine
{
    /// <summary>
    /// The display: a fixed size.
    /// </summary>
    public sealed class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }
}
