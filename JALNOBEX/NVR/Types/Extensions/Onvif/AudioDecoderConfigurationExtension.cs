/*
 * Maps audio decoder configurations between the NVR type and the ONVIF contract type. Only the
 * token and name travel from ONVIF to the NVR side. Going the other way, ToOnvif passes a new
 * empty contract object to Marge, which returns it untouched, so the result carries no fields.
 * IsEqual looks only at whether each side is null.
 */
using System.Collections.Generic;
using System.Linq;

using JALNOBEX.Onvif.Contract.Types;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class AudioDecoderConfigurationExtension
    {

        public static JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration Marge(
            this AudioDecoderConfiguration conf,
            JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration config)
        {
            // A null conf gives null, so ToOnvif and the array overload yield null for a null
            // input.
            if (conf == null)
                return null;

            return config;

        }

        public static JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration ToOnvif(
            this AudioDecoderConfiguration conf)
        {
            return conf.Marge(new JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration());
        }

        public static AudioDecoderConfiguration ToCommonType(
            this JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration conf)
        {
            if (conf != null)
            {
                // Fields other than Token and Name keep their defaults on the new NVR object.
                var audioSourceConf = new AudioDecoderConfiguration();
                audioSourceConf.Token = conf.token;
                audioSourceConf.Name = conf.Name;

                return audioSourceConf;
            }

            return null;

        }

        public static JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration[] ToOnvif(
            this AudioDecoderConfiguration[] srcs)
        {
            // A null array gives an empty array, and a null element becomes a null entry.
            List<JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration> decs = new List<JALNOBEX.Onvif.Contract.Types.AudioDecoderConfiguration>();

            if (srcs != null)
            {
                foreach (var src in srcs)
                {
                    decs.Add(src.ToOnvif());
                }
            }

            return decs.ToArray();

        }

        /// <summary>
        /// Diff two configurations
        /// </summary>
        /// <param name="conf1"></param>
        /// <param name="conf2"></param>
        /// <returns></returns>
        public static bool IsEqual(
            this JALNOBEX.NVR.Types.AudioDecoderConfiguration conf1,
            JALNOBEX.NVR.Types.AudioDecoderConfiguration conf2)
        {
            if (conf1 == null && conf2 == null)
            {
                return true;
            }

            if ((conf1 != null && conf2 == null) ||
                (conf1 == null && conf2 != null))
            {
                return false;
            }

            // Once both sides are non-null no field is compared, so any two configurations count
            // as equal.
            return true;
        }
    }
}
