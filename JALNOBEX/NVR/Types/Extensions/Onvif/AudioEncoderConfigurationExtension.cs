/*
 * Converts audio encoder configurations and their encoding types between the NVR model and two
 * ONVIF contract forms. The first form uses the AudioEncoding enum through ToOnvif and ToCommon.
 * The second uses encoding-name strings through ToOnvif2 and EncodingToCommon, and Marge fills a
 * caller-supplied AudioEncoder2Configuration. Both directions copy name, token, bitrate, sample
 * rate and multicast settings, while IsEqual compares only bitrate, encoding and sample rate. An
 * unsupported encoding throws ArgumentException, which aborts any array conversion in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using JALNOBEX.Onvif.Contract.Types;
using JALNOBEX.NVR.Types;


namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    using Common = JALNOBEX.Common;

    public static class AudioEncoderConfigurationExtension
    {
        /// <summary>
        /// Convert the JALNOBEX AudioEncoderConfiguration to Onvif AudioEncoderConfiguration.
        /// </summary>
        /// <param name="conf">AudioEncoderConfiguration to be converted.</param>
        /// <param name="setIdAsToken">Indicates that the Id should be used as the Token.  This should be used when createing a new config.</param>
        /// <returns>Converted AudioEncoderConfiguration</returns>
        public static JALNOBEX.Onvif.Contract.Types.AudioEncoderConfiguration ToOnvif(
            this AudioEncoderConfiguration conf, bool setIdAsToken)
        {
            // A null conf gives null, and the array overloads then store that null as an entry.
            if (conf != null)
            {
                var outconf = new JALNOBEX.Onvif.Contract.Types.AudioEncoderConfiguration();
                outconf.Name = conf.Name;
                // With setIdAsToken, conf.Token is ignored entirely, even when it is set.
                outconf.token = setIdAsToken ? conf.Id.ToString() : conf.Token;
                outconf.Bitrate = conf.BitRate;
                outconf.SampleRate = conf.SampleRate;
                // Throws ArgumentException for an encoding other than PCMU, PCMA, G726 or AAC.
                outconf.Encoding = conf.AudioEncoding.ToOnvif();
                outconf.UseCount = 1; // This is mostly useless data; Always set to sinlge reference.

                // convert the multi-cast settings.
                outconf.Multicast = MulticastExtension.ToOnvif(conf.MulticastAddress, conf.MulticastPort, conf.TTL, conf.AutoStart);

                return outconf;
            }

            return null;
        }

        public static JALNOBEX.Onvif.Contract.Types.AudioEncoder2Configuration Marge(
            this AudioEncoderConfiguration conf,
            JALNOBEX.Onvif.Contract.Types.AudioEncoder2Configuration config,
            bool setIdAsToken)
        {
            // A null conf returns null without touching config. For a non-null conf, config must
            // be non-null or the first assignment throws NullReferenceException.
            if (conf == null)
                return null;

            // Fields are written into the passed instance, which is changed in place and returned,
            // so the caller's object and the result are the same reference.
            config.Name = conf.Name;
            config.token = setIdAsToken ? conf.Id.ToString() : conf.Token;
            config.Bitrate = conf.BitRate;
            config.SampleRate = conf.SampleRate;
            // This path uses string encoding names, so PCMA and PCMU stay distinct here, unlike in
            // the enum-based ToOnvif.
            config.Encoding = conf.AudioEncoding.ToOnvif2();
            config.UseCount = 1; // This is mostly useless data; Always set to sinlge reference.

            // convert the multi-cast settings.
            config.Multicast = MulticastExtension.ToOnvif(conf.MulticastAddress, conf.MulticastPort, conf.TTL, conf.AutoStart);

            return config;

        }

        public static JALNOBEX.Onvif.Contract.Types.AudioEncoder2Configuration ToOnvif2(
            this AudioEncoderConfiguration conf,
            bool setIdAsToken)
        {
            // A fresh instance is passed so that Marge never changes an object the caller still
            // holds.
            return conf.Marge(new AudioEncoder2Configuration(), setIdAsToken);
        }

        /// <summary>
        /// Convert the JALNOBEX AudioEncodingType to Onvif AudioEncoding type.
        /// </summary>
        /// <param name="val">AudioEncodingType to convert</param>
        /// <returns>Onvif AudioEncoding</returns>
        public static JALNOBEX.Onvif.Contract.Types.AudioEncoding ToOnvif(
            this JALNOBEX.Common.Types.AudioEncodingType val)
        {
            switch (val)
            {
                // PCMA has no enum value of its own, so it maps to G711; converting back with
                // ToCommon gives PCMU, not PCMA.
                case JALNOBEX.Common.Types.AudioEncodingType.PCMU:
                case JALNOBEX.Common.Types.AudioEncodingType.PCMA:
                    return JALNOBEX.Onvif.Contract.Types.AudioEncoding.G711;
                case JALNOBEX.Common.Types.AudioEncodingType.G726:
                    return JALNOBEX.Onvif.Contract.Types.AudioEncoding.G726;
                case JALNOBEX.Common.Types.AudioEncodingType.AAC:
                    return JALNOBEX.Onvif.Contract.Types.AudioEncoding.AAC;
                default:
                    throw new ArgumentException($"Cannot parse AudioEncoding from common to onvif type, Value: {val}");
            }
        }

        /// <summary>
        /// Maps to encoding names. For example, PCMA gives "PCMA", PCMU gives "PCMU", and G726 gives
        /// "G726-16". EncodingToCommon maps each of these back to the original value.
        /// </summary>
        public static string ToOnvif2(
            this JALNOBEX.Common.Types.AudioEncodingType val)
        {
            switch (val)
            {
                // These strings are the ones EncodingToCommon reads back. Any other enum value
                // throws ArgumentException.
                case JALNOBEX.Common.Types.AudioEncodingType.PCMA:
                    return "PCMA";
                case JALNOBEX.Common.Types.AudioEncodingType.PCMU:
                    return "PCMU";
                case JALNOBEX.Common.Types.AudioEncodingType.G726:
                    return "G726-16";
                case JALNOBEX.Common.Types.AudioEncodingType.AAC:
                    return "AAC";
                default:
                    throw new ArgumentException($"Cannot parse AudioEncoding from common to onvif type, Value: {val}");
            }
        }

        /// <summary>
        /// Reverse of the enum-based ToOnvif. Encoding goes through ToCommon, so G711 becomes PCMU
        /// and any other unmapped value throws.
        /// </summary>
        public static JALNOBEX.NVR.Types.AudioEncoderConfiguration ToCommonType(
            this JALNOBEX.Onvif.Contract.Types.AudioEncoderConfiguration Configuration)
        {
            if (Configuration != null)
            {
                // Id and the other NVR-only fields are not set here.
                var audioSourceConf = new JALNOBEX.NVR.Types.AudioEncoderConfiguration
                {
                    Name = Configuration.Name,
                    Token = Configuration.token,
                    BitRate = Configuration.Bitrate,
                    SampleRate = Configuration.SampleRate,
                    AudioEncoding = Configuration.Encoding.ToCommon()
                };


                // Without a Multicast block, all multicast fields keep their defaults.
                if (Configuration.Multicast != null)
                {
                    if (Configuration.Multicast.Address != null)
                    {
                        // Any address type other than IPv4 reads the IPv6Address field.
                        audioSourceConf.MulticastAddress =
                            Configuration.Multicast.Address.Type == JALNOBEX.Onvif.Contract.Types.IPType.IPv4
                            ? Configuration.Multicast.Address.IPv4Address
                            : Configuration.Multicast.Address.IPv6Address;
                    }

                    // Port, TTL and AutoStart are copied even when Address is null.
                    audioSourceConf.MulticastPort = Configuration.Multicast.Port;
                    audioSourceConf.TTL = Configuration.Multicast.TTL;
                    audioSourceConf.AutoStart = Configuration.Multicast.AutoStart;
                }
                return audioSourceConf;
            }

            return null;

        }

        /// <summary>
        /// Same mapping as the overload above, except that the string Encoding goes through
        /// EncodingToCommon. A null Encoding therefore throws NullReferenceException, and PCMA is
        /// kept rather than turned into PCMU.
        /// </summary>
        public static JALNOBEX.NVR.Types.AudioEncoderConfiguration ToCommonType(
        this JALNOBEX.Onvif.Contract.Types.AudioEncoder2Configuration Configuration)
        {
            if (Configuration != null)
            {
                var audioSourceConf = new JALNOBEX.NVR.Types.AudioEncoderConfiguration
                {
                    Name = Configuration.Name,
                    Token = Configuration.token,
                    BitRate = Configuration.Bitrate,
                    SampleRate = Configuration.SampleRate,
                    AudioEncoding = EncodingToCommon(Configuration.Encoding)
                };


                if (Configuration.Multicast != null)
                {
                    if (Configuration.Multicast.Address != null)
                    {
                        audioSourceConf.MulticastAddress =
                            Configuration.Multicast.Address.Type == JALNOBEX.Onvif.Contract.Types.IPType.IPv4
                            ? Configuration.Multicast.Address.IPv4Address
                            : Configuration.Multicast.Address.IPv6Address;
                    }

                    audioSourceConf.MulticastPort = Configuration.Multicast.Port;
                    audioSourceConf.TTL = Configuration.Multicast.TTL;
                    audioSourceConf.AutoStart = Configuration.Multicast.AutoStart;
                }
                return audioSourceConf;
            }

            return null;
        }

        /// <summary>
        /// Convert the Onvif AudioEncoding type to JALNOBEX AudioEncodingType.
        /// </summary>
        /// <param name="val">Onvif AudioEncoding to convert</param>
        /// <returns>AudioEncodingType</returns>
        public static JALNOBEX.Common.Types.AudioEncodingType ToCommon(
            this JALNOBEX.Onvif.Contract.Types.AudioEncoding val)
        {
            // The enum has a single G711 value, so it always becomes PCMU. Any enum value other
            // than the three listed throws ArgumentException.
            switch (val)
            {
                case JALNOBEX.Onvif.Contract.Types.AudioEncoding.G711:
                    return JALNOBEX.Common.Types.AudioEncodingType.PCMU;
                case JALNOBEX.Onvif.Contract.Types.AudioEncoding.G726:
                    return JALNOBEX.Common.Types.AudioEncodingType.G726;
                case JALNOBEX.Onvif.Contract.Types.AudioEncoding.AAC:
                    return JALNOBEX.Common.Types.AudioEncodingType.AAC;
                default:
                    throw new ArgumentException($"Cannot parse AudioEncoding from onvif to common type, Value: {val}");
            }
        }

        /// <summary>
        /// Matching is a case-insensitive substring test, and the order of the checks matters.
        /// "PCMU" and any name containing "711" give PCMU, so "PCMA" is checked only after that. A
        /// name such as "G726-32" gives G726, and "mpeg4-generic" gives AAC. A null val throws
        /// NullReferenceException.
        /// </summary>
        public static JALNOBEX.Common.Types.AudioEncodingType EncodingToCommon(
            string val)
        {

            string encodingType = val.ToUpper();

            // Example: "g711" is upper-cased to "G711", matches "711" and gives PCMU. "pcma"
            // becomes "PCMA", fails this test and gives PCMA in the next branch.
            if (encodingType.Contains("711") || encodingType.Contains("PCMU"))
            {
                return JALNOBEX.Common.Types.AudioEncodingType.PCMU;
            }
            else if (encodingType.Contains("PCMA"))
            {
                return Common.Types.AudioEncodingType.PCMA;
            }
            else if (encodingType.Contains("726"))
            {
                return JALNOBEX.Common.Types.AudioEncodingType.G726;
            }
            else if (encodingType.Contains("AAC") ||
                    encodingType.Contains("MP4") ||
                    encodingType.Contains("MPEG4"))
            {
                return JALNOBEX.Common.Types.AudioEncodingType.AAC;
            }

            else
            {
                // A name that matches none of the substrings above reaches this branch and throws.
                throw new ArgumentException($"Cannot parse AudioEncoding from common to onvif type, Value: {val}");
            }
        }

        public static JALNOBEX.Onvif.Contract.Types.AudioEncoderConfiguration[] ToOnvif(
            this JALNOBEX.NVR.Types.AudioEncoderConfiguration[] confs,
            bool setIdAsToken)
        {
            // A null confs gives an empty array rather than null, and a null element gives a null
            // entry. The first element with an unsupported encoding throws, and nothing is
            // returned.
            List<JALNOBEX.Onvif.Contract.Types.AudioEncoderConfiguration> list = new List<JALNOBEX.Onvif.Contract.Types.AudioEncoderConfiguration>();

            if (confs != null)
            {
                foreach (var conf in confs)
                {
                    list.Add(conf.ToOnvif(setIdAsToken));
                }
            }

            return list.ToArray();
        }

        public static JALNOBEX.Onvif.Contract.Types.AudioEncoder2Configuration[] ToOnvif2(
            this JALNOBEX.NVR.Types.AudioEncoderConfiguration[] confs,
            bool setIdAsToken)
        {
            // Same rules as the array ToOnvif above, but each element goes through ToOnvif2 and
            // its string encoding, so PCMA and PCMU stay distinct.
            List<JALNOBEX.Onvif.Contract.Types.AudioEncoder2Configuration> list = new List<AudioEncoder2Configuration>();

            if (confs != null)
            {
                foreach (var conf in confs)
                {
                    list.Add(conf.ToOnvif2(setIdAsToken));
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Diff two configurations
        /// </summary>
        /// <param name="conf1"></param>
        /// <param name="conf2"></param>
        /// <returns></returns>
        public static bool IsEqual(
            this JALNOBEX.NVR.Types.AudioEncoderConfiguration conf1,
            JALNOBEX.NVR.Types.AudioEncoderConfiguration conf2)
        {
            // Two nulls are equal, and exactly one null is unequal; both checks run before any
            // field is read.
            if (conf1 == null && conf2 == null)
            {
                return true;
            }

            if ((conf1 != null && conf2 == null) ||
                (conf1 == null && conf2 != null))
            {
                return false;
            }

            // Name, token, Id and multicast settings are not compared. Example: two AAC
            // configurations at the same bitrate and 16000 Hz but with different names and tokens
            // give true.
            if (conf1.BitRate != conf2.BitRate ||
                conf1.AudioEncoding != conf2.AudioEncoding ||
                conf1.SampleRate != conf2.SampleRate)
            {
                return false;
            }

            return true;
        }
    }
}
