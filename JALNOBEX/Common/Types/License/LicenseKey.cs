/*
 * Request body holding a single license key string, serialized through WebApiConverter.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.License
{
    [JsonConverter(typeof(WebApiConverter))]
    public class LicenseKey
    {
        public string Key { get; set; }
    }
}
