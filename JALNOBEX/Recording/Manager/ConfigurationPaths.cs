namespace JALNOBEX.Recording.Manager
{
    /// <summary>
    /// Configuration paths of the recording queue sizes, in frames.
    /// </summary>
    internal static class ConfigurationPaths
    {
        public const string RecordingBuffer = "Configuration/NVR/Recording/RecordingBuffer";
        public const string KeyFramesQueue = "Configuration/NVR/Recording/KeyFramesQueue";
        public const string PreAlarmQueue = "Configuration/NVR/Recording/PreAlarmQueue";
    }
}
