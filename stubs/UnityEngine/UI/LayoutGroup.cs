// Stands in for the Unity engine: UnityEngine.UI.LayoutGroup.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Lays out its children; here it does nothing.
    /// </summary>
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
