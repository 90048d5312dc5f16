// Stands in for the Unity engine: UnityEngine.Coroutine, a running coroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what
    /// the top one waits on. Another coroutine may yield it to wait until it ends.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum WaitKind
        {
            Frame,
            Seconds,
            EndOfFrame,
            Poll,
            Other
        }

        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _root;
        internal readonly string _methodName;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal bool _done;
        internal WaitKind _wait;
        internal int _resumeFrame;
        internal float _resumeTime;
        internal Func<bool> _ready;
        internal Coroutine _waitingOn;
        internal readonly List<Coroutine> _waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            _owner = owner;
            _root = root;
            _methodName = methodName;
            _stack.Push(root);
        }

        internal void Stop()
        {
            if (!_done)
            {
                _done = true;
                Engine.World.Coroutines.Finished(this);
            }
        }
    }
}
