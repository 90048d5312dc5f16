// Stands in for the Unity engine: UnityEngine.Resources, reading the Resources folder shipped
// beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Loads assets from the folder "Resources" beside the running program, by path without
    /// extension: NAME.prefab.json is a layout (a template GameObject, see LayoutReader); text,
    /// JSON, XML and .bytes files are TextAssets; .png/.jpg files are Texture2D (a Sprite when
    /// asked for one). A picture, sprite or material asked for by type with no file is a blank
    /// placeholder named after the path (the art is not shipped). The same path and type give
    /// the same object.
    /// </summary>
    public sealed class Resources
    {
        private static readonly string[] TextExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv", ".html", ".htm", ".yaml" };
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };

        private static readonly object _lock = new object();
        private static Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        private static string _root;

        /// <summary>
        /// The folder read; by default "Resources" beside the running program.
        /// </summary>
        public static string Root
        {
            get { return _root ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
            set { _root = value; }
        }

        internal static void Reset()
        {
            lock (_lock)
            {
                _cache = new Dictionary<string, Object>();
            }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                return null;
            }
            string p = path.Replace('\\', '/').Trim('/');
            Type type = systemTypeInstance ?? typeof(Object);
            try
            {
                if (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type))
                {
                    GameObject go = (GameObject)Cached(p, typeof(GameObject), ReadLayout);
                    if (go != null)
                    {
                        return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
                    }
                }
                if (type.IsAssignableFrom(typeof(TextAsset)))
                {
                    Object text = Cached(p, typeof(TextAsset), ReadText);
                    if (text != null)
                    {
                        return text;
                    }
                }
                if (type == typeof(Sprite))
                {
                    // A sprite is always made here, from a blank texture when no image file
                    // exists, while Unity's Resources.Load gives null for a missing sprite.
                    return Cached(p, typeof(Sprite), ReadSprite);
                }
                if (type.IsAssignableFrom(typeof(Texture2D)))
                {
                    Object tex = Cached(p, typeof(Texture2D), ReadImage);
                    if (tex != null || type == typeof(Object))
                    {
                        return tex;
                    }
                    // A picture asked for by type with no file gives a blank 2x2 texture here,
                    // while Unity gives null.
                    return Cached(p, typeof(Texture), Placeholder);
                }
                if (type == typeof(Material))
                {
                    // Any path gives a new material with the Standard shader here, without reading
                    // a file, while Unity gives null unless the asset exists.
                    return Cached(p, typeof(Material), ReadMaterial);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("Resources.Load(" + path + "): " + e.Message);
            }
            return null;
        }

        /// <summary>
        /// The asset of that kind at the path, read once.
        /// </summary>
        private static Object Cached(string p, Type kind, Func<string, Object> read)
        {
            string key = p + "|" + kind.Name;
            lock (_lock)
            {
                Object cached;
                if (_cache.TryGetValue(key, out cached) && cached != null)
                {
                    return cached;
                }
            }
            Object asset = read(p);
            if (asset != null)
            {
                lock (_lock)
                {
                    _cache[key] = asset;
                }
            }
            return asset;
        }

        private static string FileOf(string p, string[] extensions)
        {
            string basePath = Path.Combine(Root, p);
            foreach (string ext in extensions)
            {
                if (File.Exists(basePath + ext))
                {
                    return basePath + ext;
                }
            }
            return null;
        }

        private static string NameOf(string p)
        {
            int slash = p.LastIndexOf('/');
            return slash < 0 ? p : p.Substring(slash + 1);
        }

        private static Object ReadLayout(string p)
        {
            string file = FileOf(p, new string[] { ".prefab.json" });
            return file == null ? null : LayoutReader.Read(File.ReadAllText(file), p);
        }

        private static Object ReadText(string p)
        {
            string file = FileOf(p, TextExtensions);
            if (file == null)
            {
                return null;
            }
            TextAsset t = new TextAsset(File.ReadAllBytes(file));
            t.name = NameOf(p);
            return t;
        }

        private static Object ReadImage(string p)
        {
            string file = FileOf(p, ImageExtensions);
            if (file == null)
            {
                return null;
            }
            Texture2D tex = new Texture2D(2, 2);
            tex.LoadImage(File.ReadAllBytes(file));
            tex.name = NameOf(p);
            return tex;
        }

        private static Object Placeholder(string p)
        {
            Texture2D tex = new Texture2D(2, 2);
            tex.name = NameOf(p);
            return tex;
        }

        private static Object ReadSprite(string p)
        {
            Texture2D tex = (Texture2D)(Cached(p, typeof(Texture2D), ReadImage) ?? Cached(p, typeof(Texture), Placeholder));
            Sprite s = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            s.name = tex.name;
            return s;
        }

        private static Object ReadMaterial(string p)
        {
            Material m = new Material(Shader.Find("Standard"));
            m.name = NameOf(p);
            return m;
        }

        /// <summary>
        /// Does nothing and returns nothing here, while Unity's version returns an AsyncOperation
        /// and frees the assets nothing refers to.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }
}
