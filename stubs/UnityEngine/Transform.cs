// Stands in for the Unity engine: UnityEngine.Transform, the place of an object in the hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Parent, children in sibling order, and the local position, rotation and scale.
    /// World values are composed from the parents.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized]
        internal Transform _parent;

        [NonSerialized]
        internal readonly List<Transform> _children = new List<Transform>();

        private Vector3 _localPosition = Vector3.zero;

        private Quaternion _localRotation = Quaternion.identity;

        private Vector3 _localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t._parent != null)
                {
                    t = t._parent;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= _children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return _children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(_children).GetEnumerator();
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// Moves the transform under p (null: to the scene's roots), keeping its world place when
        /// worldPositionStays is set.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, _parent))
            {
                return;
            }
            for (Transform t = p; t != null; t = t._parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: a transform cannot be its own ancestor");
                    return;
                }
            }
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            GameObject go = gameObject;
            bool before = go.IsLive;
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            else
            {
                Engine.World.RemoveRoot(go);
            }
            _parent = p;
            if (p != null)
            {
                p._children.Add(this);
            }
            else if (!go._isTemplate)
            {
                Engine.World.AddRoot(go);
            }
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                _localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            bool after = go.IsLive;
            if (before != after)
            {
                Engine.World.ActiveChanged(go, after);
            }
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        /// <summary>
        /// Finds a child by a relative path "A/B", inactive children included.
        /// </summary>
        public Transform Find(string n)
        {
            if (n == null)
            {
                return null;
            }
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform c in t._children)
                {
                    if (c.name == part && !c._destroyed)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string n)
        {
            return Find(n);
        }

        public int GetSiblingIndex()
        {
            return _parent == null ? Engine.World.RootIndex(gameObject) : _parent._children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here, while Unity's SetSiblingIndex also reorders
            // root objects among the scene's roots.
            if (_parent == null)
            {
                return;
            }
            _parent._children.Remove(this);
            if (index < 0)
            {
                index = 0;
            }
            if (index > _parent._children.Count)
            {
                index = _parent._children.Count;
            }
            _parent._children.Insert(index, this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            if (_parent != null)
            {
                SetSiblingIndex(_parent._children.Count);
            }
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = _localScale;
                for (Transform t = _parent; t != null; t = t._parent)
                {
                    s = Vector3.Scale(s, t._localScale);
                }
                return s;
            }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = rotation * Vector3.Scale(p, lossyScale);
            return position + local;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
        }
    }
}
