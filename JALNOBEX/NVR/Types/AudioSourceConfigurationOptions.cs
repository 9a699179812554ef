/*
 * Options for audio source configuration: the input tokens that may be chosen.
 */
namespace JALNOBEX.NVR.Types
{
    public class AudioSourceConfigurationOptions
    {
        public string[] InputTokensAvailable { get; set; }
    }
}
