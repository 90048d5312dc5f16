// Stands in for the Unity engine: how the engine calls a script's messages (Awake, Update, ...) by name.
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Finds a script's message method by name, whatever its access, the most derived first,
    /// and calls it. An exception thrown by the message is logged and swallowed, as the engine does.
    /// </summary>
    internal static class Messages
    {
        private static readonly ConcurrentDictionary<Tuple<Type, string>, MethodInfo> _cache = new ConcurrentDictionary<Tuple<Type, string>, MethodInfo>();

        public static MethodInfo Find(Type type, string name)
        {
            Tuple<Type, string> key = Tuple.Create(type, name);
            MethodInfo found;
            if (_cache.TryGetValue(key, out found))
            {
                return found;
            }
            found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        if (found == null || m.GetParameters().Length > found.GetParameters().Length)
                        {
                            found = m;
                        }
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            _cache[key] = found;
            return found;
        }

        public static bool Has(MonoBehaviour target, string name)
        {
            return Find(target.GetType(), name) != null;
        }

        /// <summary>
        /// Calls the message; the argument is passed when the method takes one. Returns what it returns.
        /// </summary>
        public static object Call(MonoBehaviour target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
            {
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        public static void Send(MonoBehaviour target, string name)
        {
            Call(target, name, null);
        }

        public static void Send(MonoBehaviour target, string name, object arg)
        {
            Call(target, name, arg);
        }
    }
}
