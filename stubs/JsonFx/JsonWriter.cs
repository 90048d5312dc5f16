// Stands in for the JsonFx plug-in (JsonFx.Json): JsonWriter, objects to JSON text, handed on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    /// <summary>
    /// Writes an object as compact JSON text.
    /// </summary>
    public static class JsonWriter
    {
        /// <summary>
        /// Public fields and properties under their own names; enums as their numbers.
        /// </summary>
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, JsonSettings.Writer);
        }
    }
}
