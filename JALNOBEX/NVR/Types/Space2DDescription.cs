using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    public class Space2DDescription
    {
        //A URI of 2D coordinate systems. See the command GetConfigurationOptions for more information.
        public string URI { get; set; }
        //The valid ranges for the X axis. See tt:Space2DDescription for more information.
        public FloatRange XRange { get; set; }
        //The valid ranges for the Y axis. See tt:Space2DDescription for more information.
        public FloatRange YRange { get; set; }
    }
}
