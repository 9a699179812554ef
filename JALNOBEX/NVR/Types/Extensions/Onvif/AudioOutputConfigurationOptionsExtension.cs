/*
 * Converts audio output options between the NVR model and the ONVIF contract by copying the output
 * level range's Min and Max into the other side's range type.
 */
using System.Linq;

using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    using Common = JALNOBEX.Common;

    public static class AudioOutputConfigurationOptionsExtension
    {
        public static JALNOBEX.Onvif.Contract.Types.AudioOutputConfigurationOptions ToOnvif(
            this AudioOutputConfigurationOptions options)
        {
            if (options != null)
            {
                // LevelRange must be non-null, or this throws NullReferenceException.
                return new JALNOBEX.Onvif.Contract.Types.AudioOutputConfigurationOptions
                {
                    OutputLevelRange = new JALNOBEX.Onvif.Contract.Types.IntRange
                    {
                        Max = options.LevelRange.Max,
                        Min = options.LevelRange.Min
                    }
                };
            }

            return null;
        }


        public static JALNOBEX.NVR.Types.AudioOutputConfigurationOptions ToCommonType(
            this JALNOBEX.Onvif.Contract.Types.AudioOutputConfigurationOptions options)
        {
            if (options != null)
            {
                // OutputLevelRange must likewise be set whenever options is non-null.
                return new JALNOBEX.NVR.Types.AudioOutputConfigurationOptions
                {
                    LevelRange = new Common.Types.IntRange
                    {
                        Min = options.OutputLevelRange.Min,
                        Max = options.OutputLevelRange.Max
                    }
                };
            }
            return null;
        }
    }
}
