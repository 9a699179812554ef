/*
 * PTZ configuration options: coordinate spaces, allowed timeout range and pan-tilt control
 * direction options.
 */
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    public class PTZConfigurationOptions
    {
        public PTZSpaces Spaces { get; set; }
        public DurationRange PTZTimeout { get; set; }
        public PTControlDirectionOptions PTControlDirection { get; set; }
    }
}
