using UnityEngine;

namespace Horizon
{
    /// <summary>
    /// Lookups in a GameObject's hierarchy.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// The first descendant (depth first, inactive ones included) whose name is exactly name,
        /// or null. The root itself is not matched. A name with slashes is a path: its first part
        /// is found so, the rest under it.
        /// </summary>
        public static GameObject GetObjectExactMatch(GameObject root, string name)
        {
            if (root == null)
            {
                return null;
            }
            int slash = name.IndexOf('/');
            if (slash > 0)
            {
                GameObject first = GetObjectExactMatch(root, name.Substring(0, slash));
                Transform rest = first != null ? first.transform.Find(name.Substring(slash + 1)) : null;
                return rest != null ? rest.gameObject : null;
            }
            foreach (Transform child in root.transform)
            {
                if (child.name == name)
                {
                    return child.gameObject;
                }
                GameObject found = GetObjectExactMatch(child.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the active state of every descendant named name.
        /// </summary>
        public static void SetActiveRecursive(GameObject root, string name, bool active)
        {
            if (root == null)
            {
                return;
            }
            foreach (Transform child in root.transform)
            {
                if (child.name == name)
                {
                    child.gameObject.SetActive(active);
                }
                SetActiveRecursive(child.gameObject, name, active);
            }
        }
    }
}
