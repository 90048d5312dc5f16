// Stands in for the Unity engine: UnityEngine.EventSystems.EventSystem.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The scene's event system: which object is selected. current is the first one enabled,
    /// made on demand when there is none.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        private static EventSystem _current;
        private GameObject _selected;
        private bool _selecting;

        public static EventSystem current
        {
            get
            {
                // With no current system this stub makes a new GameObject with an EventSystem,
                // unlike Unity, which gives null.
                if (_current == null)
                {
                    GameObject go = new GameObject("EventSystem");
                    _current = go.AddComponent<EventSystem>();
                }
                return _current;
            }
            set { _current = value; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return _selected; }
        }

        public bool alreadySelecting
        {
            get { return _selecting; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (_current == null)
            {
                _current = this;
            }
        }

        protected override void OnDisable()
        {
            // Disabling the current system leaves none set here, while Unity falls back to another
            // enabled system.
            if (ReferenceEquals(_current, this))
            {
                _current = null;
            }
            base.OnDisable();
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        /// <summary>
        /// Deselects the old object and selects the new one, sending OnDeselect and OnSelect.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (_selecting)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            _selecting = true;
            try
            {
                if (selected == _selected)
                {
                    return;
                }
                ExecuteEvents.Execute(_selected, pointer, ExecuteEvents.deselectHandler);
                _selected = selected;
                ExecuteEvents.Execute(_selected, pointer, ExecuteEvents.selectHandler);
            }
            finally
            {
                _selecting = false;
            }
        }
    }
}
