// Stands in for the DOTween plug-in (DG.Tweening): the DOxxx shortcuts on engine objects.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens of engine objects' own values. Each reads its start when it begins to play and
    /// stops when its object is destroyed.
    /// </summary>
    public static class TweenShortcuts
    {
        /// <summary>
        /// Tweens the local scale to endValue.
        /// </summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(duration, target, () => { start = target.localScale; }, t =>
            {
                target.localScale = DOTween.Between(start, endValue, t);
            });
        }

        /// <summary>
        /// Tweens the local scale to endValue on all three axes.
        /// </summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Tweens the local Euler angles to endValue. With RotateMode.Fast each angle turns the
        /// short way round.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 start = Vector3.zero;
            Vector3 turn = Vector3.zero;
            return new Tweener(duration, target, () =>
            {
                start = target.localEulerAngles;
                turn = new Vector3(ShortTurn(start.x, endValue.x), ShortTurn(start.y, endValue.y), ShortTurn(start.z, endValue.z));
            }, t =>
            {
                target.localEulerAngles = new Vector3(start.x + turn.x * t, start.y + turn.y * t, start.z + turn.z * t);
            });
        }

        /// <summary>
        /// Tweens the image's colour, alpha included, to endValue.
        /// </summary>
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color start = endValue;
            return new Tweener(duration, target, () => { start = target.color; }, t =>
            {
                target.color = DOTween.Between(start, endValue, t);
            });
        }

        /// <summary>
        /// The turn in degrees from one angle to another the short way, -180..180; e.g. 350 to 10
        /// is +20.
        /// </summary>
        private static float ShortTurn(float from, float to)
        {
            float turn = (to - from) % 360f;
            if (turn > 180f)
            {
                turn -= 360f;
            }
            if (turn < -180f)
            {
                turn += 360f;
            }
            return turn;
        }
    }
}
