// Stands in for the DOTween plug-in (DG.Tweening): the component that drives all tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Lives on a hidden object made on the first tween and kept across scenes. Each frame it
    /// plays every tween on by Time.deltaTime and drops those that are killed, handed to a
    /// sequence, or done.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner _instance;
        private static readonly List<Tween> _tweens = new List<Tween>();

        /// <summary>
        /// Takes a new tween; it plays from the next frame the runner updates.
        /// </summary>
        internal static void Add(Tween tween)
        {
            if (_instance == null)
            {
                GameObject holder = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                _instance = holder.AddComponent<TweenRunner>();
            }
            _tweens.Add(tween);
        }

        void Update()
        {
            float dt = Time.deltaTime;
            // A copy, since callbacks may start new tweens while this loop runs.
            Tween[] tweens = _tweens.ToArray();
            for (int i = 0; i < tweens.Length; i++)
            {
                Tween tween = tweens[i];
                if (tween._inSequence || tween._killed || tween._complete)
                {
                    continue;
                }
                try
                {
                    tween.Advance(dt);
                }
                catch (Exception e)
                {
                    // A failing callback stops its own tween, not the others.
                    tween._killed = true;
                    Debug.LogError("DOTween: a tween callback failed: " + e);
                }
            }
            _tweens.RemoveAll(IsFinished);
        }

        private static bool IsFinished(Tween tween)
        {
            return tween._inSequence || tween._killed || tween._complete;
        }
    }
}
