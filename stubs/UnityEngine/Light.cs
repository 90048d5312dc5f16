// Stands in for the Unity engine: UnityEngine.Light, a holder of its settings.
namespace UnityEngine
{
    /// <summary>
    /// A light: the layers it lights.
    /// </summary>
    public sealed class Light : Behaviour
    {
        private int _cullingMask = -1;

        public int cullingMask
        {
            get { return _cullingMask; }
            set { _cullingMask = value; }
        }
    }
}
