// Stands in for the Unity engine: UnityEngine.Camera, a holder of its settings.
namespace UnityEngine
{
    /// <summary>
    /// A camera: the layers it shows and its plain settings.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        private int _cullingMask = -1;

        public int cullingMask
        {
            get { return _cullingMask; }
            set { _cullingMask = value; }
        }
    }
}
