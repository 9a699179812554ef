/*
 * Rectangle given by a float X, Y origin with Width and Height, for Web API transfer. The
 * parameterless constructor leaves all four at zero, and no values are checked.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class FloatRectangle
    {
        public FloatRectangle() { }

        public FloatRectangle(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}
