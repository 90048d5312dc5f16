// Stands in for Loom, the small third-party helper that hands work from other threads to Unity's main thread.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lives on a hidden object made by Initialize and kept across scenes. Any thread may queue an
/// action; Update runs it on the main thread, at once or after its delay. Actions queued before
/// Initialize wait until it has run.
/// </summary>
public class Loom : MonoBehaviour
{
    private struct DelayedItem
    {
        public Action action;
        public float delay;
    }

    private struct TimedItem
    {
        public Action action;
        public float time;
    }

    private static Loom _current;
    private static readonly object _lock = new object();
    private static readonly List<Action> _actions = new List<Action>();
    private static readonly List<DelayedItem> _delayed = new List<DelayedItem>();

    /// <summary>
    /// Delayed actions with the time they are due, touched only on the main thread.
    /// </summary>
    private static readonly List<TimedItem> _timed = new List<TimedItem>();

    /// <summary>
    /// Makes the hidden object if there is none. Call it on the main thread; calling again does
    /// nothing.
    /// </summary>
    public static void Initialize()
    {
        if (_current == null)
        {
            GameObject holder = new GameObject("Loom");
            DontDestroyOnLoad(holder);
            _current = holder.AddComponent<Loom>();
        }
    }

    /// <summary>
    /// Runs the action on the main thread in the next Update.
    /// </summary>
    public static void QueueOnMainThread(Action action)
    {
        QueueOnMainThread(action, 0f);
    }

    /// <summary>
    /// Runs the action on the main thread once time seconds have passed; the wait is counted from
    /// the next Update, in game time.
    /// </summary>
    public static void QueueOnMainThread(Action action, float time)
    {
        if (action == null)
        {
            return;
        }
        lock (_lock)
        {
            if (time > 0f)
            {
                DelayedItem item = new DelayedItem();
                item.action = action;
                item.delay = time;
                _delayed.Add(item);
            }
            else
            {
                _actions.Add(action);
            }
        }
    }

    /// <summary>
    /// The holder lives as long as the program, and what was still queued ends with it.
    /// </summary>
    void OnDestroy()
    {
        lock (_lock)
        {
            _actions.Clear();
            _delayed.Clear();
        }
        _timed.Clear();
    }

    void Update()
    {
        Action[] now;
        DelayedItem[] delayed;
        lock (_lock)
        {
            now = _actions.ToArray();
            _actions.Clear();
            delayed = _delayed.ToArray();
            _delayed.Clear();
        }

        float clock = Time.time;
        for (int i = 0; i < delayed.Length; i++)
        {
            TimedItem timed = new TimedItem();
            timed.action = delayed[i].action;
            timed.time = clock + delayed[i].delay;
            _timed.Add(timed);
        }

        for (int i = 0; i < now.Length; i++)
        {
            Run(now[i]);
        }

        // Due items are taken out before any runs, so an action that queues another delay does
        // not disturb this list.
        List<Action> due = new List<Action>();
        for (int i = _timed.Count - 1; i >= 0; i--)
        {
            if (_timed[i].time <= clock)
            {
                due.Insert(0, _timed[i].action);
                _timed.RemoveAt(i);
            }
        }
        for (int i = 0; i < due.Count; i++)
        {
            Run(due[i]);
        }
    }

    /// <summary>
    /// One failing action is logged and does not stop the rest.
    /// </summary>
    private static void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Debug.LogError("Loom: a queued action failed: " + e);
        }
    }
}
