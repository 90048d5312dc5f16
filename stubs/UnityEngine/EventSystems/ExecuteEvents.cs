// Stands in for the Unity engine: UnityEngine.EventSystems.ExecuteEvents.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Delivers an event to the handlers on an object: its components that implement the
    /// handler interface and are enabled (Execute), or the first such object from the target up
    /// through its parents (ExecuteHierarchy).
    /// </summary>
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        /// <summary>
        /// Only the pointer enter, exit, down, up and click functions and select and deselect exist
        /// in this stub; Unity's ExecuteEvents also offers drag, drop, scroll, move, submit, cancel
        /// and update-selected ones.
        /// </summary>
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler
        {
            get { return delegate(IPointerEnterHandler h, BaseEventData d) { h.OnPointerEnter(ValidateEventData<PointerEventData>(d)); }; }
        }

        public static EventFunction<IPointerExitHandler> pointerExitHandler
        {
            get { return delegate(IPointerExitHandler h, BaseEventData d) { h.OnPointerExit(ValidateEventData<PointerEventData>(d)); }; }
        }

        public static EventFunction<IPointerDownHandler> pointerDownHandler
        {
            get { return delegate(IPointerDownHandler h, BaseEventData d) { h.OnPointerDown(ValidateEventData<PointerEventData>(d)); }; }
        }

        public static EventFunction<IPointerUpHandler> pointerUpHandler
        {
            get { return delegate(IPointerUpHandler h, BaseEventData d) { h.OnPointerUp(ValidateEventData<PointerEventData>(d)); }; }
        }

        public static EventFunction<IPointerClickHandler> pointerClickHandler
        {
            get { return delegate(IPointerClickHandler h, BaseEventData d) { h.OnPointerClick(ValidateEventData<PointerEventData>(d)); }; }
        }

        public static EventFunction<ISelectHandler> selectHandler
        {
            get { return delegate(ISelectHandler h, BaseEventData d) { h.OnSelect(d); }; }
        }

        public static EventFunction<IDeselectHandler> deselectHandler
        {
            get { return delegate(IDeselectHandler h, BaseEventData d) { h.OnDeselect(d); }; }
        }

        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            T t = data as T;
            if (t == null)
            {
                throw new ArgumentException("Invalid type: " + (data == null ? "null" : data.GetType().Name) + " passed to event expecting " + typeof(T).Name);
            }
            return t;
        }

        private static List<T> Handlers<T>(GameObject target) where T : IEventSystemHandler
        {
            List<T> list = new List<T>();
            if (target == null || !target.activeInHierarchy)
            {
                return list;
            }
            foreach (Component c in target.GetComponents<Component>())
            {
                if (!(c is T))
                {
                    continue;
                }
                Behaviour b = c as Behaviour;
                if (b != null && !b.isActiveAndEnabled)
                {
                    continue;
                }
                list.Add((T)(object)c);
            }
            return list;
        }

        /// <summary>
        /// Calls the function on every handler of the target; an exception is logged. True when
        /// there was a handler.
        /// </summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = Handlers<T>(target);
            foreach (T h in handlers)
            {
                try
                {
                    functor(h, eventData);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return handlers.Count > 0;
        }

        /// <summary>
        /// Executes on the first object from root up through its parents that handles the event;
        /// returns that object, or null.
        /// </summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
            {
                if (Execute(t.gameObject, eventData, callbackFunction))
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
        {
            return Handlers<T>(go).Count > 0;
        }

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent)
            {
                if (CanHandleEvent<T>(t.gameObject))
                {
                    return t.gameObject;
                }
            }
            return null;
        }
    }
}
