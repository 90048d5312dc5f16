// Stands in for the Unity engine: UnityEngine.Shader, known by name only.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A shader: a name. Find gives the same object for the same name.
    /// </summary>
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();

        public static int globalMaximumLOD { get; set; }

        public static Shader Find(string name)
        {
            lock (_shaders)
            {
                Shader s;
                if (!_shaders.TryGetValue(name, out s))
                {
                    s = new Shader();
                    s.name = name;
                    _shaders[name] = s;
                }
                return s;
            }
        }
    }
}
