// Stands in for the JsonFx plug-in (JsonFx.Json): the Newtonsoft.Json settings its reader and writer share.
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
    /// <summary>
    /// Public fields and properties by their own names. Reading is lenient: a number fills a
    /// string member and a numeric string fills a number member, and a value that cannot be
    /// converted leaves its member at the default instead of failing the whole document.
    /// </summary>
    internal static class JsonSettings
    {
        private static JsonSerializer _reader;
        private static JsonSerializerSettings _writer;

        internal static JsonSerializer Reader
        {
            get
            {
                if (_reader == null)
                {
                    JsonSerializerSettings settings = new JsonSerializerSettings();
                    settings.ContractResolver = new PublicMemberResolver();
                    settings.MissingMemberHandling = MissingMemberHandling.Ignore;
                    settings.Error = (sender, args) =>
                    {
                        // The text is already parsed, so every error here is one of conversion.
                        args.ErrorContext.Handled = true;
                    };
                    _reader = JsonSerializer.Create(settings);
                }
                return _reader;
            }
        }

        internal static JsonSerializerSettings Writer
        {
            get
            {
                if (_writer == null)
                {
                    _writer = new JsonSerializerSettings();
                    _writer.ContractResolver = new PublicMemberResolver();
                    _writer.Formatting = Formatting.None;
                }
                return _writer;
            }
        }

        /// <summary>
        /// Also fills public properties whose setter is not public, such as
        /// "public int operate { get; private set; }".
        /// </summary>
        private class PublicMemberResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                PropertyInfo info = member as PropertyInfo;
                if (!property.Writable && info != null && info.GetSetMethod(true) != null)
                {
                    property.Writable = true;
                }
                return property;
            }
        }
    }
}
