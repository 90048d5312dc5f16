// Stands in for the Unity engine: the scene's state — its root objects, its scripts, what is
// to be destroyed — and the rules for sending activation and destruction messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The scene of one run. Engine.Reset replaces it with a fresh one.
    /// </summary>
    internal sealed class World
    {
        private sealed class PendingDestroy
        {
            public Object Target;
            public float Due;
        }

        private readonly List<GameObject> _roots = new List<GameObject>();
        private readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private readonly List<PendingDestroy> _pending = new List<PendingDestroy>();

        public readonly CoroutineRunner Coroutines = new CoroutineRunner();
        public readonly InvokeRunner Invokes = new InvokeRunner();

        /// <summary>
        /// Above zero while a layout is read: objects made then are templates.
        /// </summary>
        public int TemplateDepth;

        public bool MakingTemplates
        {
            get { return TemplateDepth > 0; }
        }

        public void AddRoot(GameObject go)
        {
            if (!go._isTemplate && !_roots.Contains(go))
            {
                _roots.Add(go);
            }
        }

        public void RemoveRoot(GameObject go)
        {
            _roots.Remove(go);
        }

        public int RootIndex(GameObject go)
        {
            return _roots.IndexOf(go);
        }

        public GameObject[] Roots
        {
            get { return _roots.ToArray(); }
        }

        /// <summary>
        /// Every object of the scene, parents before children.
        /// </summary>
        public List<GameObject> AllSceneObjects(bool includeInactive)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in _roots.ToArray())
            {
                list.AddRange(Hierarchy.Subtree(root, includeInactive));
            }
            return list;
        }

        public IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in AllSceneObjects(false))
            {
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go._components.ToArray())
                {
                    if (!c._destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        /// <summary>
        /// GameObject.Find: an active object by name, or by a path whose names must match the
        /// object and its parents (a leading "/" makes the first a root).
        /// </summary>
        public GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in AllSceneObjects(false))
            {
                if (go.name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go._transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t._parent;
                    if (t == null || t.name != parts[i])
                    {
                        match = false;
                        break;
                    }
                }
                if (match && rooted && t._parent != null)
                {
                    match = false;
                }
                if (match)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>
        /// Makes a component of the type on the object, without messages. Asking for a Transform
        /// gives the object's own (made a RectTransform when that is asked for); UI components make
        /// the object's transform a RectTransform.
        /// </summary>
        public Component CreateComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                throw new ArgumentException("AddComponent: not a component type: " + type);
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform))
                {
                    MakeRect(go);
                }
                return go._transform;
            }
            if (type.IsAbstract)
            {
                throw new ArgumentException("AddComponent: the type is abstract: " + type.FullName);
            }
            if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(type))
            {
                MakeRect(go);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = go;
            go._components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !go._isTemplate)
            {
                _behaviours.Add(mb);
            }
            return c;
        }

        /// <summary>
        /// Swaps the object's Transform for a RectTransform, keeping parent, children and values.
        /// </summary>
        public void MakeRect(GameObject go)
        {
            Transform old = go._transform;
            if (old is RectTransform)
            {
                return;
            }
            RectTransform rt = new RectTransform();
            rt._gameObject = go;
            rt.CopyFrom(old);
            rt._parent = old._parent;
            if (old._parent != null)
            {
                int i = old._parent._children.IndexOf(old);
                old._parent._children[i] = rt;
            }
            foreach (Transform child in old._children)
            {
                child._parent = rt;
                rt._children.Add(child);
            }
            old._children.Clear();
            go._components[go._components.IndexOf(old)] = rt;
            go._transform = rt;
            old._destroyed = true;
        }

        /// <summary>
        /// A template tree (made by a layout or a clone) joins the scene: its scripts are counted.
        /// </summary>
        public void Adopt(GameObject root)
        {
            foreach (GameObject go in Hierarchy.Subtree(root, true))
            {
                go._isTemplate = false;
                foreach (Component c in go._components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !_behaviours.Contains(mb))
                    {
                        _behaviours.Add(mb);
                    }
                }
            }
        }

        /// <summary>
        /// A component was added to a live object: Awake, then OnEnable when enabled.
        /// </summary>
        public void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Activate(mb);
            }
        }

        private static void Activate(MonoBehaviour mb)
        {
            if (mb._destroyed || !mb._gameObject.IsLive)
            {
                return;
            }
            if (!mb._awoken)
            {
                mb._awoken = true;
                Messages.Send(mb, "Awake");
            }
            if (mb._enabled && !mb._onEnableSent && !mb._destroyed && mb._gameObject.IsLive)
            {
                mb._onEnableSent = true;
                Messages.Send(mb, "OnEnable");
            }
        }

        private void Deactivate(MonoBehaviour mb)
        {
            Coroutines.StopAll(mb);
            if (mb._onEnableSent)
            {
                mb._onEnableSent = false;
                Messages.Send(mb, "OnDisable");
            }
        }

        /// <summary>
        /// The object became live (active in the scene) or stopped being so: the scripts of it and
        /// of its active descendants get Awake/OnEnable or OnDisable.
        /// </summary>
        public void ActiveChanged(GameObject go, bool live)
        {
            foreach (GameObject o in Hierarchy.Subtree(go, true))
            {
                if (!o._activeSelf && !ReferenceEquals(o, go))
                {
                    continue;
                }
                foreach (Component c in o._components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb._destroyed)
                    {
                        continue;
                    }
                    if (live)
                    {
                        Activate(mb);
                    }
                    else if (!o.IsLive)
                    {
                        Deactivate(mb);
                    }
                }
            }
        }

        public void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb._destroyed || mb._gameObject == null || !mb._gameObject.IsLive)
            {
                return;
            }
            if (mb._enabled)
            {
                Activate(mb);
            }
            else if (mb._onEnableSent)
            {
                mb._onEnableSent = false;
                Messages.Send(mb, "OnDisable");
            }
        }

        public void ScheduleDestroy(Object obj, float delay)
        {
            PendingDestroy p = new PendingDestroy();
            p.Target = obj;
            p.Due = Time.time + delay;
            _pending.Add(p);
            GameObject go = obj as GameObject;
            if (go != null && delay <= 0f)
            {
                go._destroyScheduled = true;
            }
        }

        /// <summary>
        /// End of frame: destroys what Destroy asked for and whose time has come.
        /// </summary>
        public void RunPendingDestroys()
        {
            foreach (PendingDestroy p in _pending.ToArray())
            {
                if (p.Due <= Time.time)
                {
                    _pending.Remove(p);
                    DestroyNow(p.Target);
                }
            }
        }

        /// <summary>
        /// Destroys at once: a GameObject with its descendants (OnDisable, then OnDestroy for
        /// scripts that had Awake), a single component, or an asset.
        /// </summary>
        public void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Transform t = obj as Transform;
            if (t != null)
            {
                Debug.LogError("Can't destroy Transform component of '" + t.name + "'. Destroy the GameObject instead.");
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    if (mb._gameObject.IsLive)
                    {
                        Deactivate(mb);
                    }
                    EndBehaviour(mb);
                }
                c._destroyed = true;
                c._gameObject._components.Remove(c);
                return;
            }
            obj._destroyed = true;
        }

        private void DestroyGameObject(GameObject go)
        {
            List<GameObject> all = Hierarchy.Subtree(go, true);
            if (go.IsLive)
            {
                foreach (GameObject o in all)
                {
                    foreach (Component c in o._components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && !mb._destroyed)
                        {
                            Deactivate(mb);
                        }
                    }
                }
            }
            foreach (GameObject o in all)
            {
                foreach (Component c in o._components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb._destroyed)
                    {
                        EndBehaviour(mb);
                    }
                }
            }
            if (go._destroyed)
            {
                return;
            }
            Transform parent = go._transform._parent;
            if (parent != null)
            {
                parent._children.Remove(go._transform);
                go._transform._parent = null;
            }
            else
            {
                _roots.Remove(go);
            }
            foreach (GameObject o in all)
            {
                foreach (Component c in o._components)
                {
                    c._destroyed = true;
                }
                o._destroyed = true;
            }
        }

        private void EndBehaviour(MonoBehaviour mb)
        {
            Coroutines.StopAll(mb);
            Invokes.Cancel(mb, null);
            if (mb._awoken)
            {
                Messages.Send(mb, "OnDestroy");
            }
            mb._destroyed = true;
            _behaviours.Remove(mb);
        }

        /// <summary>
        /// The scripts on live objects that are enabled, in the order they were made.
        /// </summary>
        public List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in _behaviours)
            {
                if (!mb._destroyed && mb._enabled && mb._gameObject != null && mb._gameObject.IsLive)
                {
                    list.Add(mb);
                }
            }
            return list;
        }

        /// <summary>
        /// Sends a message to every script of a live object (OnApplicationPause, OnApplicationQuit, ...).
        /// </summary>
        public void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in _behaviours.ToArray())
            {
                if (!mb._destroyed && mb._gameObject != null && mb._gameObject.IsLive)
                {
                    Messages.Send(mb, message, arg);
                }
            }
        }

        /// <summary>
        /// Runs Start for the live scripts that have not had it (a Start that returns an
        /// IEnumerator runs as a coroutine), then Update.
        /// </summary>
        public void RunUpdate()
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (!mb._started && mb.isActiveAndEnabled)
                {
                    mb._started = true;
                    System.Collections.IEnumerator routine = Messages.Call(mb, "Start", null) as System.Collections.IEnumerator;
                    if (routine != null && !mb._destroyed && mb._gameObject.IsLive)
                    {
                        Coroutines.Start(mb, routine, "Start");
                    }
                }
            }
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb._started && mb.isActiveAndEnabled)
                {
                    Messages.Send(mb, "Update");
                }
            }
        }

        public void RunLateUpdate()
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb._started && mb.isActiveAndEnabled)
                {
                    Messages.Send(mb, "LateUpdate");
                }
            }
        }

        /// <summary>
        /// Destroys every object of the scene at once (quit or a fresh world), with the objects
        /// made while the others go (in their OnDisable or OnDestroy). As the engine does when a
        /// scene ends, every script gets OnDisable before any gets OnDestroy.
        /// </summary>
        public void DestroyAll()
        {
            List<GameObject> done = new List<GameObject>();
            GameObject[] roots;
            while ((roots = _roots.FindAll(r => !done.Contains(r)).ToArray()).Length > 0)
            {
                foreach (MonoBehaviour mb in LiveBehaviours())
                {
                    Deactivate(mb);
                }
                foreach (GameObject root in roots)
                {
                    done.Add(root);
                    try
                    {
                        DestroyNow(root);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            _pending.Clear();
            Coroutines.StopAll();
        }
    }
}
