// Stands in for the Unity engine: UnityEngine.Object, the base of every engine object.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. Compares equal to null once destroyed, as the engine's does.
    /// </summary>
    public class Object
    {
        private static int _nextId;

        [NonSerialized]
        internal bool _destroyed;

        [NonSerialized]
        private int _instanceId;

        [NonSerialized]
        private string _name;

        public Object()
        {
            _instanceId = Interlocked.Increment(ref _nextId);
            _name = "";
        }

        /// <summary>
        /// The object's name; a component answers with its GameObject's name.
        /// </summary>
        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return _name;
        }

        internal virtual void SetName(string value)
        {
            _name = value ?? "";
        }

        /// <summary>
        /// A copied object gets an identity of its own.
        /// </summary>
        internal void ResetIdentity()
        {
            _instanceId = Interlocked.Increment(ref _nextId);
            _destroyed = false;
        }

        public int GetInstanceID()
        {
            return _instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null)
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return _instanceId;
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        /// <summary>
        /// Destroys the object at the end of the frame (or after t seconds).
        /// </summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
            {
                return;
            }
            Engine.World.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            Engine.World.DestroyNow(obj);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // allowDestroyingAssets is ignored, so an asset is destroyed like any other object;
            // Unity refuses to destroy an asset unless this flag is true.
            DestroyImmediate(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            Component c = target as Component;
            if (c != null)
            {
                go = c.gameObject;
            }
            if (go != null)
            {
                // This marks the root of the hierarchy even when the target sits under a parent,
                // whereas Unity only accepts root GameObjects (or components on them) and just
                // logs a warning for a child.
                go.transform.root.gameObject._dontDestroyOnLoad = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, false, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, false, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, worldPositionStays, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = (T)Cloner.Instantiate(original, null, false, null);
            PlaceClone(clone, position, rotation);
            return clone;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T clone = (T)Cloner.Instantiate(original, parent, false, null);
            PlaceClone(clone, position, rotation);
            return clone;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null, false, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Cloner.Instantiate(original, parent, false, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Cloner.Instantiate(original, null, false, null);
            PlaceClone(clone, position, rotation);
            return clone;
        }

        private static void PlaceClone(Object clone, Vector3 position, Quaternion rotation)
        {
            GameObject go = clone as GameObject;
            if (go == null && clone is Component)
            {
                go = ((Component)clone).gameObject;
            }
            if (go != null)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.World.FindObjects(type))
            {
                return o;
            }
            return null;
        }
    }
}
