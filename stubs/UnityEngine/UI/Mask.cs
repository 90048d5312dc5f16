// Stands in for the Unity engine: UnityEngine.UI.Mask.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Clips its children to its graphic; here a holder only.
    /// </summary>
    public class Mask : UIBehaviour
    {
    }
}
