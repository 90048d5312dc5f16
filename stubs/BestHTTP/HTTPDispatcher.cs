// Stands in for the BestHTTP plug-in: the component that hands request events to the main thread.
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace BestHTTP
{
    /// <summary>
    /// Lives on a hidden object, made by the first Send and kept across scenes. Worker threads
    /// post actions; its Update runs them on the main thread in the order they were posted.
    /// </summary>
    internal class HTTPDispatcher : MonoBehaviour
    {
        private static HTTPDispatcher _instance;
        private static readonly ConcurrentQueue<Action> _actions = new ConcurrentQueue<Action>();

        /// <summary>
        /// Makes the hidden object if there is none. Called on the main thread.
        /// </summary>
        internal static void Prepare()
        {
            if (_instance == null)
            {
                GameObject holder = new GameObject("[BestHTTP]");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                _instance = holder.AddComponent<HTTPDispatcher>();
            }
        }

        /// <summary>
        /// Queues an action for the main thread; safe from any thread.
        /// </summary>
        internal static void Post(Action action)
        {
            _actions.Enqueue(action);
        }

        void Update()
        {
            // Only what was queued before this frame's run began, so a callback that posts again
            // cannot keep the loop going.
            int count = _actions.Count;
            Action action;
            while (count-- > 0 && _actions.TryDequeue(out action))
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogError("BestHTTP: a request callback failed: " + e);
                }
            }
        }
    }
}
