using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Base of a part inside a view that sets itself up: OnLoad runs once when the object wakes,
    /// OnLEnable each time it is enabled, and Show is what the part does when it is chosen.
    /// </summary>
    public class BaseItemView : MonoBehaviour
    {
        void Awake()
        {
            OnLoad();
        }

        void OnEnable()
        {
            OnLEnable();
        }

        protected virtual void OnLoad()
        {
        }

        protected virtual void OnLEnable()
        {
        }

        protected virtual void Show()
        {
        }
    }
}
