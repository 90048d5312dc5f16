// Stands in for the DOTween plug-in (DG.Tweening): the maths of the Ease curves.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Turns the linear progress of a tween (0..1) into the eased progress (0..1).
    /// </summary>
    internal static class EaseCurve
    {
        /// <summary>
        /// Returns the eased value of t for the given curve. t is clamped to 0..1 first, and the
        /// ends always map onto 0 and 1 exactly.
        /// </summary>
        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            switch (ease)
            {
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2.0);
                case Ease.OutExpo:
                    return (float)(1.0 - Math.Pow(2.0, -10.0 * t));
                default:
                    return t;
            }
        }
    }
}
