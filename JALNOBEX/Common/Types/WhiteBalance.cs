using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Holds white balance related settings.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public class WhiteBalance
    {
        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        public WhiteBalanceMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the cr gain.
        /// </summary>
        /// <value>
        /// The cr gain.
        /// </value>
        public float? CrGain { get; set; }

        /// <summary>
        /// Gets or sets the cb gain.
        /// </summary>
        /// <value>
        /// The cb gain.
        /// </value>
        public float? CbGain { get; set; }
    }
}
