// Stands in for the Unity engine: UnityEngine.LayerMask and the project's layer names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Layer names and masks. The engine's built-in layers have their numbers; any other name
    /// gets the next free user layer (8 and up) the first time it is asked for.
    /// </summary>
    [Serializable]
    public struct LayerMask
    {
        private static readonly object _lock = new object();
        private static readonly List<string> _names = new List<string>(new string[]
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
        });

        private int _mask;

        public int value
        {
            get { return _mask; }
            set { _mask = value; }
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            lock (_lock)
            {
                int i = _names.IndexOf(layerName);
                if (i >= 0)
                {
                    return i;
                }
                if (_names.Count >= 32)
                {
                    return -1;
                }
                _names.Add(layerName);
                return _names.Count - 1;
            }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask._mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m = new LayerMask();
            m._mask = intVal;
            return m;
        }
    }
}
