// Stands in for the DOTween plug-in (DG.Tweening): DOTween, where sequences and free tweens are made.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Makes sequences and tweens of a value reached through a getter and a setter.
    /// </summary>
    public static class DOTween
    {
        /// <summary>
        /// An empty sequence; tweens are added with Append.
        /// </summary>
        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>
        /// Calls setter with a value going from startValue to endValue over duration seconds.
        /// </summary>
        public static Tweener To(Action<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(duration, null, null, t =>
            {
                setter(startValue + (endValue - startValue) * t);
            });
        }

        /// <summary>
        /// Tweens a float from the value getter gives when the tween starts to endValue.
        /// </summary>
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(duration, null, () => { start = getter(); }, t =>
            {
                setter(start + (endValue - start) * t);
            });
        }

        /// <summary>
        /// Tweens a colour, channel by channel, from the value getter gives when the tween starts
        /// to endValue.
        /// </summary>
        public static Tweener To(Func<Color> getter, Action<Color> setter, Color endValue, float duration)
        {
            Color start = new Color(0f, 0f, 0f, 0f);
            return new Tweener(duration, null, () => { start = getter(); }, t =>
            {
                setter(Between(start, endValue, t));
            });
        }

        /// <summary>
        /// The colour a fraction t of the way from a to b.
        /// </summary>
        internal static Color Between(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        /// <summary>
        /// The vector a fraction t of the way from a to b.
        /// </summary>
        internal static Vector3 Between(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }
}
