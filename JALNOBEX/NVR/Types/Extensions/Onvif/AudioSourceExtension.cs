/*
 * Converts audio sources between the NVR model and the ONVIF contract, carrying the channel count
 * and using the string form of the NVR Id as the ONVIF token.
 */
using System.Collections.Generic;
using System.Linq;

using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class AudioSourceExtension
    {
        public static JALNOBEX.Onvif.Contract.Types.AudioSource ToOnvif(
            this AudioSource source)
        {

            if (source != null)
            {

                var src = new JALNOBEX.Onvif.Contract.Types.AudioSource();
                src.token = source.Id.ToString();
                src.Channels = source.Channels;

                return src;
            }

            return null;
        }

        public static JALNOBEX.NVR.Types.AudioSource ToCommonType(
            this JALNOBEX.Onvif.Contract.Types.AudioSource source)
        {
            if (source != null)
            {
                // Token is set but Id is not, so converting this result back with ToOnvif uses
                // Id's default value instead of this token.
                var audioSource = new JALNOBEX.NVR.Types.AudioSource
                {
                    Token = source.token,
                    Channels = source.Channels
                };

                return audioSource;
            }

            return null;
        }

        public static JALNOBEX.Onvif.Contract.Types.AudioSource[] ToOnvif(
            this AudioSource[] srcs)
        {

            List<JALNOBEX.Onvif.Contract.Types.AudioSource> sources = new List<JALNOBEX.Onvif.Contract.Types.AudioSource>();

            // A null array gives an empty array, and null elements become null entries.
            if (srcs != null)
            {
                foreach (var source in srcs)
                {
                    sources.Add(source.ToOnvif());
                }
            }

            return sources.ToArray();



        }

    }
}
