/*
 * Plain data holder for what a media service reports it supports: nullable counts stay null when a
 * value was never set, so an unreported count is kept apart from a reported zero, while the flags
 * default to false.
 */
namespace JALNOBEX.NVR.Types
{
    public class MediaCapabilities
    {
        public int? MaximumNumberOfProfiles { get; set; }

        public bool RTPMulticast { get; set; }

        public bool RTP_TCP { get; set; }

        public bool RTP_RTSP_TCP { get; set; }

        public int? VideoSources { get; set; }

        public int? VideoOutputs { get; set; }

        public int? AudioSources { get; set; }

        public int? AudioOutputs { get; set; }

        public int? RelayOutputs { get; set; }

        public int? SerialPorts { get; set; }

        public int? DigitalInputs { get; set; }

        public bool Rotation { get; set; }
    }
}
