// Stands in for the Unity engine: UnityEngine.GameObject, an object of the scene holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object of the scene: a name, a transform, components, an active flag, a tag and a layer.
    /// Objects made while a layout is read are templates: they are not part of the scene and get
    /// no messages until a clone of them is instantiated.
    /// </summary>
    public sealed class GameObject : Object
    {
        [NonSerialized]
        internal readonly List<Component> _components = new List<Component>();

        [NonSerialized]
        internal Transform _transform;

        [NonSerialized]
        internal bool _activeSelf = true;

        [NonSerialized]
        internal bool _isTemplate;

        [NonSerialized]
        internal bool _dontDestroyOnLoad;

        [NonSerialized]
        internal bool _destroyScheduled;

        private string _tag = "Untagged";

        private int _layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, Engine.World.MakingTemplates, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool template, bool rectTransform)
        {
            this.name = name;
            _isTemplate = template;
            _transform = rectTransform ? new RectTransform() : new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            if (!_isTemplate)
            {
                Engine.World.AddRoot(this);
            }
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed || !_activeSelf)
                {
                    return false;
                }
                Transform p = _transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// True when the object is active in a hierarchy that belongs to the scene.
        /// </summary>
        internal bool IsLive
        {
            get { return !_isTemplate && !_destroyed && activeInHierarchy; }
        }

        public string tag
        {
            get { return _tag; }
            // Any string is taken as a tag here; Unity throws when the tag is not defined in the
            // project's tag list.
            set { _tag = value; }
        }

        public int layer
        {
            get { return _layer; }
            // Any int is stored here; Unity accepts only layers 0 to 31 and reports an error for a
            // value outside that range.
            set { _layer = value; }
        }

        public bool CompareTag(string tag)
        {
            return _tag == tag;
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value || _destroyed)
            {
                return;
            }
            bool before = IsLive;
            _activeSelf = value;
            bool after = IsLive;
            if (before != after)
            {
                Engine.World.ActiveChanged(this, after);
            }
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (!c._destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in _components)
            {
                if (!c._destroyed && (c.GetType().Name == type || c.GetType().FullName == type))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in _components)
            {
                if (!c._destroyed && c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in _components)
            {
                if (!c._destroyed && type.IsInstanceOfType(c))
                {
                    list.Add(c);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T), false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponentInChildren(type, false);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (Component c in Hierarchy.ComponentsInChildren(this, type, includeInactive))
            {
                return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            foreach (Component c in Hierarchy.ComponentsInChildren(this, typeof(T), includeInactive))
            {
                list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            foreach (Component c in Hierarchy.ComponentsInParent(this, typeof(T), includeInactive))
            {
                list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = Engine.World.CreateComponent(this, componentType);
            if (IsLive)
            {
                Engine.World.ComponentAdded(c);
            }
            return c;
        }

        /// <summary>
        /// Finds an active object of the scene by name, or by a path "A/B/C" (a leading "/" means
        /// the first name is a root).
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.World.Find(name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, and so null from
        /// FindGameObjectWithTag, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.World.AllSceneObjects(false))
            {
                if (go._tag == tag)
                {
                    list.Add(go);
                }
            }
            return list.ToArray();
        }
    }
}
