// Stands in for the Unity engine: UnityEngine.EventSystems.UIBehaviour, the base of UI components.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// A UI component: its messages are overridable methods.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
