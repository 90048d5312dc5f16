// Stands in for the Unity engine: walks of the object hierarchy behind the component lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Depth-first walks of objects and components, the way GetComponentsInChildren/InParent see them.
    /// </summary>
    internal static class Hierarchy
    {
        /// <summary>
        /// The object and all its descendants, parents before children, in sibling order.
        /// Without includeInactive, inactive objects and their subtrees are skipped.
        /// </summary>
        public static List<GameObject> Subtree(GameObject root, bool includeInactive)
        {
            List<GameObject> list = new List<GameObject>();
            if (root != null && !root._destroyed)
            {
                Collect(root, includeInactive, list);
            }
            return list;
        }

        private static void Collect(GameObject go, bool includeInactive, List<GameObject> list)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            list.Add(go);
            foreach (Transform c in go._transform._children.ToArray())
            {
                if (!c._destroyed && c._gameObject != null && !c._gameObject._destroyed)
                {
                    Collect(c._gameObject, includeInactive, list);
                }
            }
        }

        public static IEnumerable<Component> ComponentsInChildren(GameObject root, Type type, bool includeInactive)
        {
            foreach (GameObject go in Subtree(root, includeInactive))
            {
                foreach (Component c in go._components.ToArray())
                {
                    if (!c._destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        public static IEnumerable<Component> ComponentsInParent(GameObject start, Type type, bool includeInactive)
        {
            for (Transform t = start == null ? null : start._transform; t != null; t = t._parent)
            {
                GameObject go = t._gameObject;
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go._components.ToArray())
                {
                    if (!c._destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }
    }
}
