// Stands in for the Unity engine: UnityEngine.EventSystems.PointerEventData.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// A pointer's state: what it is over, what it pressed, where it is.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
        public List<GameObject> hovered = new List<GameObject>();

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            position = Vector2.zero;
            pressPosition = Vector2.zero;
        }

        public GameObject pointerEnter { get; set; }

        public GameObject pointerPress { get; set; }

        public GameObject rawPointerPress { get; set; }

        public RaycastResult pointerCurrentRaycast { get; set; }

        public RaycastResult pointerPressRaycast { get; set; }

        public bool eligibleForClick { get; set; }

        public Vector2 position { get; set; }

        public Vector2 pressPosition { get; set; }

        public float clickTime { get; set; }

        public int clickCount { get; set; }
    }
}
