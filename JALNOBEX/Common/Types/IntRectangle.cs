/*
 * Rectangle with an integer X, Y origin, Width and Height, for Web API transfer. The parameterless
 * constructor leaves all four at zero, and neither constructor checks the values.
 */
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class IntRectangle
    {
        public IntRectangle() { }

        public IntRectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
