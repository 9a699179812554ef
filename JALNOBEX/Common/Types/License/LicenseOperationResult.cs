/*
 * Wraps one OperationResult so it serializes as an object through WebApiConverter.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.License
{
    [JsonConverter(typeof(WebApiConverter))]
    public class LicenseOperationResult
    {
        public OperationResult Result { get; set; }
    }
}
