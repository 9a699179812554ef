using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Options
{
    /// <summary>
    /// Base class for 360 camera options.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public abstract class Camera360OptionsBase
    {
    }
}
