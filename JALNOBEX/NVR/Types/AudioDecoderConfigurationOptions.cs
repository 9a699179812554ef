/*
 * Empty options holder for audio decoder configuration, with no members.
 */
namespace JALNOBEX.NVR.Types
{
    public class AudioDecoderConfigurationOptions
    {
    }
}
