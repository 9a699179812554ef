/*
 * Converts audio decoder option sets between the NVR and ONVIF contract forms, but no method here
 * copies a field. Each returns a new empty object when its input is non-null and null otherwise.
 * Enc2DecToCommonType builds decoder options from an array of encoder options in the same way.
 * ToOnvif2 returns an empty GetAudioDecoderConfigurationOptionsResponse.
 */
using JALNOBEX.Onvif.Contract.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class AudioDecoderConfigurationOptionsExtension
    {
        public static JALNOBEX.Onvif.Contract.Types.AudioDecoderConfigurationOptions ToOnvif(
            this AudioDecoderConfigurationOptions options)
        {
            if (options != null)
            {
                var opts = new JALNOBEX.Onvif.Contract.Types.AudioDecoderConfigurationOptions();

                return opts;
            }

            return null;
        }

        public static AudioDecoderConfigurationOptions ToCommonType(
            this JALNOBEX.Onvif.Contract.Types.AudioDecoderConfigurationOptions Configuration)
        {
            if (Configuration != null)
            {
                var opts = new AudioDecoderConfigurationOptions();

                return opts;
            }

            return null;
        }

        public static AudioDecoderConfigurationOptions Enc2DecToCommonType(
            this JALNOBEX.Onvif.Contract.Types.AudioEncoder2ConfigurationOptions[] Configuration)
        {
            // An empty array still counts as non-null and gives an options object.
            if (Configuration != null)
            {
                var opts = new AudioDecoderConfigurationOptions();

                return opts;
            }

            return null;
        }

        public static JALNOBEX.Onvif.Contract.Types.GetAudioDecoderConfigurationOptionsResponse ToOnvif2(
            this AudioDecoderConfigurationOptions options)
        {
            if (options != null)
            {
                return new JALNOBEX.Onvif.Contract.Types.GetAudioDecoderConfigurationOptionsResponse();
            }

            return null;
        }
    }
}
