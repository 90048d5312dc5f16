// Stands in for the Unity engine: UnityEngine.EventSystems.AbstractEventData.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Event data that a handler can mark as used.
    /// </summary>
    public abstract class AbstractEventData
    {
        private bool _used;

        public virtual bool used
        {
            get { return _used; }
        }

        public virtual void Use()
        {
            _used = true;
        }

        public virtual void Reset()
        {
            _used = false;
        }
    }
}
