// Stands in for the Unity engine: UnityEngine.MonoBehaviour, the base of script components.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A script component. The engine sends it messages by name (Awake, OnEnable, Start, Update,
    /// LateUpdate, OnDisable, OnDestroy, OnApplicationPause, OnApplicationQuit,
    /// OnLevelWasLoaded) and runs its coroutines and invokes.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized]
        internal bool _awoken;

        [NonSerialized]
        internal bool _started;

        [NonSerialized]
        internal bool _onEnableSent;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutineNamed(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messages.Call(this, methodName, value) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + GetType().Name);
                return null;
            }
            return StartCoroutineNamed(routine, methodName);
        }

        private Coroutine StartCoroutineNamed(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (_destroyed || _gameObject == null || !_gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.World.Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.World.Coroutines.StopByName(this, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.World.Coroutines.StopByRoutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            Engine.World.Coroutines.StopAll(this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.World.Invokes.Add(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // There is no check on repeatRate here. Unity throws a UnityException when the repeat
            // rate is not larger than 0.00001, while this stub passes any value on to the invoke
            // list, including zero or a negative one.
            Engine.World.Invokes.Add(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.World.Invokes.Cancel(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.World.Invokes.Cancel(this, methodName);
        }

        public bool IsInvoking()
        {
            return Engine.World.Invokes.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.World.Invokes.IsInvoking(this, methodName);
        }
    }
}
