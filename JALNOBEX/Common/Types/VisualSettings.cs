using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Class Holding visual settings values.
    /// All values are under the range of 16.16.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public class VisualSettings
    {
        /// <summary>
        /// Gets or sets the brightness.
        /// </summary>
        /// <value>
        /// The brightness.
        /// </value>
        public float? Brightness { get; set; }

        /// <summary>
        /// Gets or sets the color saturation.
        /// </summary>
        /// <value>
        /// The color saturation.
        /// </value>
        public float? ColorSaturation { get; set; }

        /// <summary>
        /// Gets or sets the contrast.
        /// </summary>
        /// <value>
        /// The contrast.
        /// </value>
        public float? Contrast { get; set; }

        /// <summary>
        /// Gets or sets the sharpness.
        /// </summary>
        /// <value>
        /// The sharpness.
        /// </value>
        public float? Sharpness { get; set; }
    }
}
