/*
 * Options for audio output configuration, holding only the allowed output level range.
 */
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    public class AudioOutputConfigurationOptions
    {
        public IntRange LevelRange { get; set; }
    }
}
