// Stands in for the Unity engine: UnityEngine.RectTransform, the transform of a UI object.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A transform with the UI's anchored position and size; rect is the size around the pivot.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        private Vector2 _anchoredPosition = Vector2.zero;

        private Vector2 _sizeDelta = new Vector2(100f, 100f);

        private Vector2 _pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return _anchoredPosition; }
            set
            {
                _anchoredPosition = value;
                localPosition = new Vector3(value.x, value.y, localPosition.z);
            }
        }

        public Vector2 sizeDelta
        {
            get { return _sizeDelta; }
            set { _sizeDelta = value; }
        }

        public Vector2 pivot
        {
            get { return _pivot; }
            set { _pivot = value; }
        }

        public Rect rect
        {
            get { return new Rect(-_pivot.x * _sizeDelta.x, -_pivot.y * _sizeDelta.y, _sizeDelta.x, _sizeDelta.y); }
        }

        internal void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localRotation = t.localRotation;
            localScale = t.localScale;
            _anchoredPosition = new Vector2(t.localPosition.x, t.localPosition.y);
        }
    }
}
