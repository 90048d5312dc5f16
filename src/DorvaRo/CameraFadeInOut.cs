using System;
using System.Collections;
using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// Fades the view to black and back, for leaving a player: FadeOut darkens over FadeTime
    /// seconds and then calls back, FadeIn brightens again. Made on first use.
    /// </summary>
    public class CameraFadeInOut : MonoBehaviour
    {
        public const float FadeTime = 0.3f;

        private static CameraFadeInOut _instance;

        /// <summary>
        /// 0 shows the scene, 1 is black.
        /// </summary>
        public float Darkness { get; private set; }

        public static CameraFadeInOut Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("CameraFadeInOut").AddComponent<CameraFadeInOut>();
                }
                return _instance;
            }
        }

        public void FadeOut(Action callback)
        {
            StartCoroutine(Fade(1f, callback));
        }

        public void FadeIn(Action callback)
        {
            StartCoroutine(Fade(0f, callback));
        }

        private IEnumerator Fade(float target, Action callback)
        {
            float start = Darkness;
            for (float t = 0f; t < FadeTime; t += Time.deltaTime)
            {
                Darkness = Mathf.Lerp(start, target, t / FadeTime);
                yield return null;
            }
            Darkness = target;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
