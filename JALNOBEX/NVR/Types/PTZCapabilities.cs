/*
 * PTZ capability flags for EFlip, reverse and GetCompatibleConfigurations support.
 */
namespace JALNOBEX.NVR.Types
{
    public class PTZCapabilities
    {
        public bool EFlip { get; set; }
        public bool Reverse { get; set; }
        public bool GetCompatibleConfigurations { get; set; }
    }
}
