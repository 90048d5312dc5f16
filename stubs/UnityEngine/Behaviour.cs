// Stands in for the Unity engine: UnityEngine.Behaviour, a component that can be switched on and off.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A component with an enabled flag. Switching it while the object is live sends
    /// OnEnable/OnDisable to a MonoBehaviour.
    /// </summary>
    public class Behaviour : Component
    {
        [NonSerialized]
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                Engine.World.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && !_destroyed && _gameObject != null && _gameObject.activeInHierarchy; }
        }
    }
}
