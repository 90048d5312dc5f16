// Stands in for the DOTween plug-in (DG.Tweening): Tween, the base of tweeners and sequences.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Something that runs for a duration and is driven frame by frame by the TweenRunner, or by
    /// the Sequence it was appended to. It starts on the first frame after it is made: only then
    /// does it read the values it starts from.
    /// </summary>
    public abstract class Tween
    {
        internal float _duration;
        internal Ease _ease = Ease.Linear;
        internal bool _autoKill = true;
        internal Action _onComplete;
        internal Action _onUpdate;

        /// <summary>
        /// Seconds played so far.
        /// </summary>
        internal float _position;
        internal bool _started;
        internal bool _complete;
        internal bool _killed;

        /// <summary>
        /// Set once the tween is appended to a sequence; from then on the sequence drives it.
        /// </summary>
        internal bool _inSequence;

        internal Tween(float duration)
        {
            _duration = duration < 0f ? 0f : duration;
            TweenRunner.Add(this);
        }

        /// <summary>
        /// True once the tween has played to its end, whether or not it is still kept.
        /// </summary>
        public bool IsComplete()
        {
            return _complete;
        }

        /// <summary>
        /// Stops the tween where it is. OnComplete is not called.
        /// </summary>
        public void Kill()
        {
            _killed = true;
        }

        /// <summary>
        /// Called once, on the first frame the tween plays.
        /// </summary>
        internal abstract void Startup();

        /// <summary>
        /// Puts the target at the eased progress t (0..1).
        /// </summary>
        internal abstract void Apply(float t);

        /// <summary>
        /// True when the tween can no longer act, for instance because its target was destroyed.
        /// </summary>
        internal virtual bool IsTargetGone()
        {
            return false;
        }

        /// <summary>
        /// Plays the tween on by dt seconds: applies the eased value, calls OnUpdate, and on
        /// reaching the end calls OnComplete once.
        /// </summary>
        internal void Advance(float dt)
        {
            if (_killed || _complete)
            {
                return;
            }
            if (IsTargetGone())
            {
                _killed = true;
                return;
            }
            if (!_started)
            {
                _started = true;
                Startup();
            }
            _position += dt < 0f ? 0f : dt;
            if (_position > _duration)
            {
                _position = _duration;
            }
            float linear = _duration <= 0f ? 1f : _position / _duration;
            Apply(EaseCurve.Evaluate(_ease, linear));
            if (_onUpdate != null)
            {
                _onUpdate();
            }
            if (_position >= _duration)
            {
                _complete = true;
                if (_autoKill)
                {
                    _killed = true;
                }
                if (_onComplete != null)
                {
                    _onComplete();
                }
            }
        }
    }
}
