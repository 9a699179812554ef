using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    public class Space1DDescription
    {
        //A URI of 1D coordinate systems. See the command GetConfigurationOptions for more information.
        public string URI { get; set; }
        //The valid ranges for the X axis. See tt:Space1DDescription for more information.
        public FloatRange XRange { get; set; }
    }
}
