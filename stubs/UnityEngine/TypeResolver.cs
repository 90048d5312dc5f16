// Stands in for the Unity engine: finding a script type by its name, as the engine does for
// what a prefab names.
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Finds a type by its full name (or, failing that, by a simple name that only one type
    /// has) across every loaded assembly.
    /// </summary>
    internal static class TypeResolver
    {
        private static readonly ConcurrentDictionary<string, Type> _cache = new ConcurrentDictionary<string, Type>();

        public static Type Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            Type found;
            if (_cache.TryGetValue(name, out found))
            {
                return found;
            }
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in assemblies)
            {
                found = a.GetType(name, false);
                if (found != null)
                {
                    break;
                }
            }
            if (found == null && name.IndexOf('.') < 0)
            {
                foreach (Assembly a in assemblies)
                {
                    Type[] types;
                    try
                    {
                        types = a.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types;
                    }
                    foreach (Type t in types)
                    {
                        if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t))
                        {
                            if (found != null && found != t)
                            {
                                return null;
                            }
                            found = t;
                        }
                    }
                }
            }
            if (found != null)
            {
                _cache[name] = found;
            }
            return found;
        }
    }
}
