using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Holds wide dynamic range related settings.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public class WideDynamicRange
    {
        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        public WideDynamicMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        /// <value>
        /// The level.
        /// </value>
        public float? Level { get; set; }
    }
}
