/*
 * Thin wrappers over Json.NET: an extension serializes any object, and one deserialize overload
 * falls back to a default the caller supplies.
 */
using Newtonsoft.Json;

namespace Welledex.Cms.Share.Tools.Helper
{
    public static class ClientJsonHelper
    {
        public static string JsonHelperSerializeObject(this object model)
        {
            return JsonConvert.SerializeObject(model);
        }

        public static T JsonHelperDeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static T JsonHelperDeserializeObject<T>(string json, T defaultValue)
        {
            // Null or empty input returns the default without calling the parser, and a null
            // result, as from a JSON null, also yields the default.
            if (string.IsNullOrEmpty(json))
                return defaultValue;
            return JsonConvert.DeserializeObject<T>(json) ?? defaultValue;
        }
    }
}
