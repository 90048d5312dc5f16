// Stands in for the Unity engine: the scheduler that steps coroutines during the frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Steps coroutines: at once when started, then after Update (null, WaitForSeconds, WWW,
    /// a yielded Coroutine) or at the end of the frame (WaitForEndOfFrame). A coroutine ends when
    /// its behaviour is destroyed or its object deactivated.
    /// </summary>
    internal sealed class CoroutineRunner
    {
        private readonly List<Coroutine> _running = new List<Coroutine>();

        public Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine(owner, routine, methodName);
            _running.Add(c);
            Step(c);
            return c;
        }

        public void StopByName(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in _running.ToArray())
            {
                if (ReferenceEquals(c._owner, owner) && c._methodName == methodName)
                {
                    c.Stop();
                }
            }
        }

        public void StopByRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in _running.ToArray())
            {
                if (ReferenceEquals(c._owner, owner) && ReferenceEquals(c._root, routine))
                {
                    c.Stop();
                }
            }
        }

        public void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in _running.ToArray())
            {
                if (ReferenceEquals(c._owner, owner))
                {
                    c.Stop();
                }
            }
        }

        public void StopAll()
        {
            foreach (Coroutine c in _running.ToArray())
            {
                c.Stop();
            }
        }

        internal void Finished(Coroutine c)
        {
            c._done = true;
            _running.Remove(c);
            Coroutine[] waiters = c._waiters.ToArray();
            c._waiters.Clear();
            foreach (Coroutine w in waiters)
            {
                if (!w._done && ReferenceEquals(w._waitingOn, c))
                {
                    w._waitingOn = null;
                    Step(w);
                }
            }
        }

        /// <summary>
        /// Resumes, after Update, the coroutines whose wait (other than end of frame) is over.
        /// </summary>
        public void RunAfterUpdate()
        {
            foreach (Coroutine c in _running.ToArray())
            {
                if (c._done)
                {
                    continue;
                }
                bool ready = false;
                switch (c._wait)
                {
                    case Coroutine.WaitKind.Frame:
                        ready = Time.frameCount >= c._resumeFrame;
                        break;
                    case Coroutine.WaitKind.Seconds:
                        ready = Time.time >= c._resumeTime;
                        break;
                    case Coroutine.WaitKind.Poll:
                        ready = Poll(c);
                        break;
                }
                if (ready)
                {
                    Step(c);
                }
            }
        }

        public void RunEndOfFrame()
        {
            foreach (Coroutine c in _running.ToArray())
            {
                if (!c._done && c._wait == Coroutine.WaitKind.EndOfFrame)
                {
                    Step(c);
                }
            }
        }

        private static bool Poll(Coroutine c)
        {
            try
            {
                return c._ready();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return true;
            }
        }

        /// <summary>
        /// Runs the coroutine until it yields something to wait on, or ends.
        /// </summary>
        private void Step(Coroutine c)
        {
            while (!c._done)
            {
                // Liveness is checked only when the coroutine would resume, so an object
                // deactivated and activated again before then keeps its coroutine running; Unity
                // stops every coroutine of an object at once when the object is deactivated.
                if (c._owner._destroyed || c._owner._gameObject == null || !c._owner._gameObject.IsLive)
                {
                    c.Stop();
                    return;
                }
                IEnumerator top = c._stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.Stop();
                    return;
                }
                if (c._done)
                {
                    return;
                }
                if (!moved)
                {
                    c._stack.Pop();
                    if (c._stack.Count == 0)
                    {
                        c.Stop();
                        return;
                    }
                    continue;
                }
                if (Wait(c, top.Current))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Sets what the coroutine waits on; false when it goes on at once (a nested enumerator).
        /// </summary>
        private bool Wait(Coroutine c, object current)
        {
            c._ready = null;
            if (current == null)
            {
                c._wait = Coroutine.WaitKind.Frame;
                c._resumeFrame = Time.frameCount + 1;
                return true;
            }
            WaitForSeconds seconds = current as WaitForSeconds;
            if (seconds != null)
            {
                c._wait = Coroutine.WaitKind.Seconds;
                c._resumeTime = Time.time + seconds._seconds;
                return true;
            }
            if (current is WaitForEndOfFrame)
            {
                c._wait = Coroutine.WaitKind.EndOfFrame;
                return true;
            }
            Coroutine other = current as Coroutine;
            if (other != null)
            {
                if (other._done)
                {
                    return false;
                }
                c._wait = Coroutine.WaitKind.Other;
                c._waitingOn = other;
                other._waiters.Add(c);
                return true;
            }
            WWW www = current as WWW;
            if (www != null)
            {
                c._wait = Coroutine.WaitKind.Poll;
                c._ready = delegate { return www.isDone; };
                return true;
            }
            IEnumerator nested = current as IEnumerator;
            if (nested != null)
            {
                c._stack.Push(nested);
                return false;
            }
            c._wait = Coroutine.WaitKind.Frame;
            c._resumeFrame = Time.frameCount + 1;
            return true;
        }
    }
}
