// Stands in for the Unity engine: UnityEngine.EventSystems.RaycastResult.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// What a pointer ray hit.
    /// </summary>
    public struct RaycastResult
    {
        public GameObject gameObject;
        public float distance;
    }
}
