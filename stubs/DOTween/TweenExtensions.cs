// Stands in for the DOTween plug-in (DG.Tweening): the chained settings of a tween.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Settings that return the tween itself, so they chain: tween.SetEase(...).SetAutoKill(...).
    /// </summary>
    public static class TweenExtensions
    {
        /// <summary>
        /// The curve the tween follows; without it a tween runs linearly.
        /// </summary>
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween._ease = ease;
            return tween;
        }

        /// <summary>
        /// With false the tween is kept after it ends (IsComplete stays true) until killed.
        /// </summary>
        public static T SetAutoKill<T>(this T tween, bool autoKillOnCompletion) where T : Tween
        {
            tween._autoKill = autoKillOnCompletion;
            return tween;
        }

        /// <summary>
        /// Called once when the tween reaches its end; replaces an earlier callback.
        /// </summary>
        public static T OnComplete<T>(this T tween, Action action) where T : Tween
        {
            tween._onComplete = action;
            return tween;
        }

        /// <summary>
        /// Called every frame the tween plays, after the value is set; replaces an earlier one.
        /// </summary>
        public static T OnUpdate<T>(this T tween, Action action) where T : Tween
        {
            tween._onUpdate = action;
            return tween;
        }
    }
}
