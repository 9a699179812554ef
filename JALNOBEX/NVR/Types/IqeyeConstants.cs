/*
 * Fixed profile, video source configuration and video encoder names for high and low 16:9 streams,
 * plus the name string iqeye.
 */
namespace JALNOBEX.NVR.Types
{
    public static class IQeyeConstants
    {
        public const string HighProfile = "stream1_16_9";
        public const string LowProfile = "stream2_16_9";

        public const string HighVideoSourceConfig = "16_9_high";
        public const string LowVideoSourceConfig = "16_9_low";
        public const string HighVideoEncoding = "custom_16_9_high";
        public const string LowVideoEncoding = "custom_16_9_low";
        public const string IQeye = "iqeye";
    }
}
