/*
 * Converts audio outputs between the NVR model and the ONVIF contract, using the string form of
 * the NVR Id as the ONVIF token.
 */
using System.Collections.Generic;
using System.Linq;

using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class AudioOutputExtension
    {
        public static JALNOBEX.Onvif.Contract.Types.AudioOutput ToOnvif(
            this AudioOutput output)
        {

            if (output != null)
            {
                var cfg = new JALNOBEX.Onvif.Contract.Types.AudioOutput();
                cfg.token = output.Id.ToString();

                return cfg;
            }

            return null;
        }

        public static JALNOBEX.NVR.Types.AudioOutput ToCommonType(
            this JALNOBEX.Onvif.Contract.Types.AudioOutput output)
        {
            if (output != null)
            {
                // Only Token is set and Id keeps its default, so calling ToOnvif on the result
                // would not reproduce this token.
                return new JALNOBEX.NVR.Types.AudioOutput
                {
                    Token = output.token
                };
            }

            return null;
        }

        public static JALNOBEX.Onvif.Contract.Types.AudioOutput[] ToOnvif(
            this AudioOutput[] outputs)
        {
            var outs = new List<JALNOBEX.Onvif.Contract.Types.AudioOutput>();

            // A null array gives an empty array, and null elements become null entries.
            if (outputs != null)
            {
                foreach (var output in outputs)
                {
                    outs.Add(output.ToOnvif());
                }
            }

            return outs.ToArray();
        }

    }
}
