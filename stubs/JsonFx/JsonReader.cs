// Stands in for the JsonFx plug-in (JsonFx.Json): JsonReader, JSON text to objects, handed on to Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
    /// <summary>
    /// Reads JSON text into an object of a given type.
    /// </summary>
    public static class JsonReader
    {
        /// <summary>
        /// The object the text describes; the default of T for empty text. Text that is not JSON
        /// throws Newtonsoft's JsonReaderException.
        /// </summary>
        public static T Deserialize<T>(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return default(T);
            }
            JToken token = JToken.Parse(value);
            return token.ToObject<T>(JsonSettings.Reader);
        }
    }
}
