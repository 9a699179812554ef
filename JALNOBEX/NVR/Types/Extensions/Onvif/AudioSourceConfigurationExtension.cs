/*
 * Converts audio source configurations between the NVR model and the ONVIF contract, and compares
 * two NVR configurations. On the way out, tokens come either from the Id and SourceId values or
 * from the stored token strings. On the way in, the source token is also parsed into SourceId.
 * IsEqual treats configurations with the same SourceToken as equal.
 */
using System.Collections.Generic;
using System.Linq;

using JALNOBEX.Onvif.Contract.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class AudioSourceConfigurationExtension
    {

        /// <summary>
        /// Convert the JALNOBEX AudioSourceConfiguration to the Onvif version.
        /// </summary>
        /// <param name="conf">AudioSourceConfiguration to convert</param>
        /// <param name="setIdAsToken">Indicates that the Id should be used as the Token.  This should be used when createing a new config.</param>
        /// <returns>Converted AutoSourceConfiguration object.</returns>
        public static JALNOBEX.Onvif.Contract.Types.AudioSourceConfiguration ToOnvif(
            this JALNOBEX.NVR.Types.AudioSourceConfiguration conf,
            bool setIdAsToken)
        {

            if (conf != null)
            {
                var outconf = new JALNOBEX.Onvif.Contract.Types.AudioSourceConfiguration();
                outconf.Name = conf.Name;
                // With setIdAsToken both tokens switch together, so the config takes Id as its own
                // token and SourceId as its source token.
                outconf.token = setIdAsToken ? conf.Id.ToString() : conf.Token;
                outconf.SourceToken = setIdAsToken ? conf.SourceId.ToString() : conf.SourceToken;
                outconf.UseCount = 1; // This is mostly useless data; Always set to sinlge reference.

                return outconf;
            }

            return null;
        }

        public static JALNOBEX.NVR.Types.AudioSourceConfiguration ToCommonType(
            this JALNOBEX.Onvif.Contract.Types.AudioSourceConfiguration config)
        {
            if (config != null)
            {
                System.Guid sourceId;
                // The TryParse result is not checked. A SourceToken that is null or not a GUID
                // leaves SourceId at default(Guid), while SourceToken keeps the raw string.
                System.Guid.TryParse(config.SourceToken, out sourceId);

                // Only SourceId is derived; Id is not parsed from the token.
                var audioSourceConf = new AudioSourceConfiguration
                {
                    Name = config.Name,
                    Token = config.token,
                    SourceToken = config.SourceToken,

                    SourceId = sourceId
                };

                return audioSourceConf;
            }

            return null;
        }

        public static JALNOBEX.Onvif.Contract.Types.AudioSourceConfiguration[] ToOnvif(
            this JALNOBEX.NVR.Types.AudioSourceConfiguration[] srcs,
            bool setIdAsToken)
        {
            List<JALNOBEX.Onvif.Contract.Types.AudioSourceConfiguration> confs =
                new List<JALNOBEX.Onvif.Contract.Types.AudioSourceConfiguration>();

            // A null array gives an empty array, and null elements give null entries.
            if (srcs != null)
            {
                foreach (var src in srcs)
                {
                    confs.Add(src.ToOnvif(setIdAsToken));
                }
            }

            return confs.ToArray();
        }

        /// <summary>
        /// Diff two configurations
        /// </summary>
        /// <param name="conf1"></param>
        /// <param name="conf2"></param>
        /// <returns></returns>
        public static bool IsEqual(
            this JALNOBEX.NVR.Types.AudioSourceConfiguration conf1,
            JALNOBEX.NVR.Types.AudioSourceConfiguration conf2)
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

            // Only SourceToken is compared, using ordinal string equality. Two configurations with
            // different names or tokens over the same source therefore count as equal.
            if (conf1.SourceToken != conf2.SourceToken)
            {
                return false;
            }

            return true;
        }
    }
}
