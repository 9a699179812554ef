/*
 * Converts audio output configurations between the NVR model and the ONVIF contract. Marge writes
 * level, name and output token into a given contract object, and ToOnvif supplies it with a fresh
 * one. ToCommonType reads token, name, level and output token back.
 */
using System.Collections.Generic;
using System.Linq;

using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class AudioOutputConfigurationExtension
    {

        public static JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration Marge(
            this AudioOutputConfiguration config,
            JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration cfg)
        {
            if (config == null)
                return null;

            // cfg is changed in place and returned. When config is non-null, a null cfg throws
            // NullReferenceException here.
            cfg.OutputLevel = config.Level;
            cfg.Name = config.Name;
            // The ONVIF OutputToken comes from OutputUuid, while ToCommonType fills OutputToken,
            // so a round trip does not set OutputUuid. The contract token is not set on this path.
            cfg.OutputToken = config.OutputUuid;
            return cfg;

        }

        public static JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration ToOnvif(
            this AudioOutputConfiguration config)
        {
            return config.Marge(new JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration());
        }

        public static JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration[] ToOnvif(
            this AudioOutputConfiguration[] confs)
        {
            var cfgs = new List<JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration>();

            // A null array gives an empty array, and null elements become null entries.
            if (confs != null)
            {
                foreach (var cfg in confs)
                {
                    cfgs.Add(cfg.ToOnvif());
                }
            }

            return cfgs.ToArray();
        }

        public static JALNOBEX.NVR.Types.AudioOutputConfiguration ToCommonType(
            this JALNOBEX.Onvif.Contract.Types.AudioOutputConfiguration outConf)
        {
            if (outConf != null)
            {
                return new JALNOBEX.NVR.Types.AudioOutputConfiguration
                {
                    Token = outConf.token,
                    Name = outConf.Name,
                    Level = outConf.OutputLevel,
                    OutputToken = outConf.OutputToken
                };
            }

            return null;
        }
    }
}
