/*
 * Defines string constants in two static classes: one names the kinds of configuration a media
 * profile can hold, the other names stream transport choices.
 */
namespace JALNOBEX.Onvif.Contract.Media2
{
    public static class ProfileConfigurationType
    {
        public const string VideoSource = "VideoSource";
        public const string AudioSource = "AudioSource";
        public const string VideoEncoder = "VideoEncoder";
        public const string AudioEncoder = "AudioEncoder";
        public const string AudioOutput = "AudioOutput";
        public const string AudioDecoder = "AudioDecoder";
        public const string PTZ = "PTZ";
        /// <summary>
        /// The constant is named ALL, but its value is the mixed-case string "All".
        /// </summary>
        public const string ALL = "All";
    }

    public static class StreamProtocol
    {
        public const string RtspUnicast = "RtspUnicast";
        public const string RtspMulticast = "RtspMulticast";
        public const string RTSP = "RTSP";
        public const string RtspOverHttp = "RtspOverHttp";
    }
}
