// Stands in for the Unity engine: the timer behind MonoBehaviour.Invoke and InvokeRepeating.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Calls a behaviour's method by name once its time has come, again every repeat interval
    /// for InvokeRepeating, until cancelled or the behaviour is destroyed.
    /// </summary>
    internal sealed class InvokeRunner
    {
        private sealed class Entry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public float Repeat;
            public bool Cancelled;
        }

        private readonly List<Entry> _entries = new List<Entry>();

        public void Add(MonoBehaviour owner, string method, float delay, float repeat)
        {
            Entry e = new Entry();
            e.Owner = owner;
            e.Method = method;
            e.Due = Time.time + delay;
            e.Repeat = repeat;
            _entries.Add(e);
        }

        public void Cancel(MonoBehaviour owner, string method)
        {
            foreach (Entry e in _entries.ToArray())
            {
                if (ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method))
                {
                    e.Cancelled = true;
                    _entries.Remove(e);
                }
            }
        }

        public bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (Entry e in _entries)
            {
                if (ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method))
                {
                    return true;
                }
            }
            return false;
        }

        public void Run()
        {
            foreach (Entry e in _entries.ToArray())
            {
                if (e.Cancelled || e.Due > Time.time)
                {
                    continue;
                }
                if (e.Owner._destroyed)
                {
                    _entries.Remove(e);
                    continue;
                }
                if (e.Repeat > 0f)
                {
                    e.Due += e.Repeat;
                    if (e.Due < Time.time)
                    {
                        e.Due = Time.time + e.Repeat;
                    }
                }
                else
                {
                    _entries.Remove(e);
                }
                Messages.Send(e.Owner, e.Method);
            }
        }
    }
}
