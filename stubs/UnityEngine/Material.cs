// Stands in for the Unity engine: UnityEngine.Material, a holder of shader values.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A shader and its named values (floats, ints, colours, textures, offsets and scales).
    /// </summary>
    public class Material : Object
    {
        private Shader _shader;
        private Dictionary<string, object> _values = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            _shader = shader;
            name = shader == null ? "" : shader.name;
        }

        public Material(Material source)
        {
            _shader = source._shader;
            _values = new Dictionary<string, object>(source._values);
            name = source.name;
        }

        public Shader shader
        {
            get { return _shader; }
            set { _shader = value; }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        private T Get<T>(string key, T fallback)
        {
            object v;
            return _values.TryGetValue(key, out v) && v is T ? (T)v : fallback;
        }

        public void SetFloat(string name, float value)
        {
            _values[name] = value;
        }

        public void SetInt(string name, int value)
        {
            _values[name] = value;
        }

        public int GetInt(string name)
        {
            // Get matches only a value stored as an int, so a value set with SetFloat reads back
            // as 0 here; in Unity, SetInt and SetFloat both write one float property, which GetInt
            // reads.
            return Get(name, 0);
        }

        public void SetColor(string name, Color value)
        {
            _values[name] = value;
        }

        public Color GetColor(string name)
        {
            return Get(name, Color.white);
        }

        public void SetTexture(string name, Texture value)
        {
            _values[name] = value;
        }

        public Texture GetTexture(string name)
        {
            return Get<Texture>(name, null);
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            _values[name + "_Offset"] = value;
        }

        public void SetTextureScale(string name, Vector2 value)
        {
            _values[name + "_Scale"] = value;
        }
    }
}
