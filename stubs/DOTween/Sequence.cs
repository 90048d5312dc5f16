// Stands in for the DOTween plug-in (DG.Tweening): Sequence, tweens played one after another.
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// Plays the tweens appended to it one after the other, each starting when the one before
    /// ends. It lasts as long as all of them together; an empty sequence ends on its first frame.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> _parts = new List<Tween>();
        private readonly List<float> _starts = new List<float>();

        internal Sequence()
            : base(0f)
        {
        }

        /// <summary>
        /// Adds the tween at the end. From now on the sequence plays it, not the runner.
        /// </summary>
        public Sequence Append(Tween tween)
        {
            if (tween == null)
            {
                return this;
            }
            tween._inSequence = true;
            _parts.Add(tween);
            _starts.Add(_duration);
            _duration += tween._duration;
            return this;
        }

        internal override void Startup()
        {
        }

        /// <summary>
        /// Brings every part that has begun up to the sequence's time, in order, so a part reads
        /// its start values only when the part before it has finished.
        /// </summary>
        internal override void Apply(float t)
        {
            float position = t * _duration;
            for (int i = 0; i < _parts.Count; i++)
            {
                Tween part = _parts[i];
                float local = position - _starts[i];
                if (local < 0f || part._complete || part._killed)
                {
                    continue;
                }
                // At the end every part is played out whole, whatever rounding left over.
                float step = t >= 1f ? part._duration - part._position : local - part._position;
                part.Advance(step < 0f ? 0f : step);
            }
        }
    }
}
