// Stands in for the Unity engine: UnityEngine.PlayerPrefs, kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Preferences by key: ints, floats and strings, read from and saved to a JSON file
    /// (Save, and when the run ends).
    /// </summary>
    public sealed class PlayerPrefs
    {
        private static readonly object _lock = new object();
        private static Dictionary<string, JValue> _values = new Dictionary<string, JValue>();
        private static string _file;

        /// <summary>
        /// Unity keeps preferences in the platform's own store, such as the registry on Windows or
        /// shared preferences on Android, but this stub keeps them in memory and in the JSON file
        /// named here. Open drops every value held before and loads only the file's top-level plain
        /// values, so nested objects and arrays are skipped. An unreadable file is logged and
        /// leaves the store empty.
        /// </summary>
        internal static void Open(string file)
        {
            lock (_lock)
            {
                _file = file;
                _values = new Dictionary<string, JValue>();
                if (File.Exists(file))
                {
                    try
                    {
                        JObject o = JObject.Parse(File.ReadAllText(file));
                        foreach (KeyValuePair<string, JToken> p in o)
                        {
                            JValue v = p.Value as JValue;
                            if (v != null)
                            {
                                _values[p.Key] = v;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning("PlayerPrefs: cannot read " + file + ": " + e.Message);
                    }
                }
            }
        }

        private static void Set(string key, JValue value)
        {
            lock (_lock)
            {
                _values[key] = value;
            }
        }

        private static JValue Get(string key)
        {
            lock (_lock)
            {
                JValue v;
                return _values.TryGetValue(key, out v) ? v : null;
            }
        }

        public static void SetInt(string key, int value)
        {
            Set(key, new JValue(value));
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, new JValue(value));
        }

        public static void SetString(string key, string value)
        {
            Set(key, new JValue(value ?? ""));
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            JValue v = Get(key);
            return v != null && v.Type == JTokenType.Integer ? v.Value<int>() : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            JValue v = Get(key);
            return v != null && v.Type == JTokenType.Float ? v.Value<float>() : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            JValue v = Get(key);
            return v != null && v.Type == JTokenType.String ? v.Value<string>() : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Get(key) != null;
        }

        public static void DeleteKey(string key)
        {
            lock (_lock)
            {
                _values.Remove(key);
            }
        }

        /// <summary>
        /// Writes the preferences to the file.
        /// </summary>
        public static void Save()
        {
            lock (_lock)
            {
                // Until Open has named a file, Save writes nothing, so values set before then last
                // only for the run.
                if (_file == null)
                {
                    return;
                }
                JObject o = new JObject();
                foreach (KeyValuePair<string, JValue> p in _values)
                {
                    o[p.Key] = p.Value;
                }
                try
                {
                    File.WriteAllText(_file, o.ToString(Formatting.Indented));
                }
                catch (Exception e)
                {
                    Debug.LogWarning("PlayerPrefs: cannot write " + _file + ": " + e.Message);
                }
            }
        }
    }
}
