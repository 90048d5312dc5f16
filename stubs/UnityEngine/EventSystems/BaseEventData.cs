// Stands in for the Unity engine: UnityEngine.EventSystems.BaseEventData.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Event data that belongs to an event system.
    /// </summary>
    public class BaseEventData : AbstractEventData
    {
        private readonly EventSystem _eventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            _eventSystem = eventSystem;
        }
    }
}
