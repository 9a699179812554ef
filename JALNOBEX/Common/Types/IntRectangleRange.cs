/*
 * Allowed ranges for a rectangle, one IntRange each for X, Y, width and height, and any of them
 * may be null.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class IntRectangleRange
    {
        public IntRange XRange { get; set; }
        public IntRange YRange { get; set; }
        public IntRange WidthRange { get; set; }
        public IntRange HeightRange { get; set; }
    }
}
