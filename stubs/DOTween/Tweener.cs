// Stands in for the DOTween plug-in (DG.Tweening): Tweener, a tween of one value.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Moves one value from where it is when the tween starts to an end value. The value is
    /// reached through two actions: one that reads the start, one that sets the value at a
    /// progress of 0..1.
    /// </summary>
    public class Tweener : Tween
    {
        private readonly Action _readStart;
        private readonly Action<float> _setAt;
        private readonly UnityEngine.Object _target;

        /// <summary>
        /// target may be null for a tween that belongs to no engine object; otherwise the tween
        /// dies with it.
        /// </summary>
        internal Tweener(float duration, UnityEngine.Object target, Action readStart, Action<float> setAt)
            : base(duration)
        {
            _target = target;
            _readStart = readStart;
            _setAt = setAt;
        }

        internal override void Startup()
        {
            if (_readStart != null)
            {
                _readStart();
            }
        }

        internal override void Apply(float t)
        {
            _setAt(t);
        }

        internal override bool IsTargetGone()
        {
            return !object.ReferenceEquals(_target, null) && _target == null;
        }
    }
}
