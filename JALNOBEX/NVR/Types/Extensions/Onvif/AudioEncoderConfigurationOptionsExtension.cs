/*
 * Converts audio encoder option sets between the common options type and the ONVIF contract, in
 * two shapes. One is a wrapper with per-option AudioEncoding enum values. The other is a bare
 * array of options with encoding-name strings, placed in a response on output. Each option carries
 * an encoding plus bitrate and sample-rate lists. Outbound paths copy the lists into new arrays
 * and inbound paths assign them as given, while the shared mapping methods in
 * AudioEncoderConfigurationExtension throw ArgumentException for unsupported encodings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using JALNOBEX.Common.Types.Options;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class AudioEncoderConfigurationOptionsExtension
    {
        public static JALNOBEX.Onvif.Contract.Types.AudioEncoderConfigurationOptions ToOnvif(
            this JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOptions options)
        {
            // Non-null options whose Options is null still produce a wrapper, and its Options is
            // then null.
            if (options != null)
            {
                return new JALNOBEX.Onvif.Contract.Types.AudioEncoderConfigurationOptions
                {
                    Options = options.FillAudioEncoderConfigurationOptions()
                };
            }

            return null;
        }

        public static JALNOBEX.Onvif.Contract.Types.GetAudioEncoderConfigurationOptionsResponse ToOnvif2(
            this JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOptions options)
        {
            // Same null rule as ToOnvif, but the response carries the string-encoded options.
            if (options != null)
            {
                return new JALNOBEX.Onvif.Contract.Types.GetAudioEncoderConfigurationOptionsResponse
                {
                    Options = options.FillAudioEncoderConfigurationOptions2()
                };
            }

            return null;
        }

        private static JALNOBEX.Onvif.Contract.Types.AudioEncoder2ConfigurationOptions[]
                        FillAudioEncoderConfigurationOptions2(
            this JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOptions options)
        {
            // A null Options gives null. Otherwise each option becomes one entry, in the same
            // order.
            if (options != null && options.Options != null)
            {
                List<JALNOBEX.Onvif.Contract.Types.AudioEncoder2ConfigurationOptions> list =
                    new List<JALNOBEX.Onvif.Contract.Types.AudioEncoder2ConfigurationOptions>();

                foreach (var opt in options.Options)
                {
                    var aud = new JALNOBEX.Onvif.Contract.Types.AudioEncoder2ConfigurationOptions
                    {
                        Encoding = opt.EncodingType.ToOnvif2(),
                        BitrateList = (opt.BitRateList == null) ? null : opt.BitRateList.ToArray(),
                        SampleRateList = (opt.SampleRateList == null) ? null : opt.SampleRateList.ToArray()
                    };

                    list.Add(aud);
                }

                return list.ToArray();
            }

            return null;
        }

        private static JALNOBEX.Onvif.Contract.Types.AudioEncoderConfigurationOption[]
                        FillAudioEncoderConfigurationOptions(
            this JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOptions options)
        {
            if (options != null && options.Options != null)
            {
                List<JALNOBEX.Onvif.Contract.Types.AudioEncoderConfigurationOption> list =
                    new List<JALNOBEX.Onvif.Contract.Types.AudioEncoderConfigurationOption>();

                foreach (var opt in options.Options)
                {
                    var aud = new JALNOBEX.Onvif.Contract.Types.AudioEncoderConfigurationOption
                    {
                        Encoding = opt.EncodingType.ToOnvif(),
                        BitrateList = (opt.BitRateList == null) ? null : opt.BitRateList.ToArray(),
                        SampleRateList = (opt.SampleRateList == null) ? null : opt.SampleRateList.ToArray()
                    };

                    list.Add(aud);
                }

                return list.ToArray();
            }

            return null;
        }

        public static JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOptions ToCommonType(
            this JALNOBEX.Onvif.Contract.Types.AudioEncoderConfigurationOptions audEncConfOpt)
        {
            // Unlike the array overload below, a wrapper with null Options gives null here rather
            // than an empty options object.
            if (audEncConfOpt != null && audEncConfOpt.Options != null)
            {
                List<JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOption> list =
                    new List<JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOption>();

                foreach (var opt in audEncConfOpt.Options)
                {
                    var aud = new JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOption
                    {
                        EncodingType = opt.Encoding.ToCommon(),
                        BitRateList = opt.BitrateList,
                        SampleRateList = opt.SampleRateList
                    };

                    list.Add(aud);
                }

                return new JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOptions
                {
                    Options = list.ToArray()
                };
            }

            return null;
        }

        public static JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOptions ToCommonType(
            this JALNOBEX.Onvif.Contract.Types.AudioEncoder2ConfigurationOptions[] audEncConfOpt)
        {
            // A null array gives null, but an empty array gives an options object with an empty
            // Options array.
            if (audEncConfOpt == null)
            {
                return null;
            }

            List<JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOption> list =
                new List<JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOption>();

            foreach (var opt in audEncConfOpt)
            {
                // Null entries are skipped, so the result can be shorter than the input. Example:
                // an AAC option, then null, then a "PCMA" option gives two options, AAC and PCMA.
                if (opt != null)
                {
                    var aud = new JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOption
                    {
                        EncodingType = AudioEncoderConfigurationExtension.EncodingToCommon(opt.Encoding),
                        BitRateList = opt.BitrateList,
                        SampleRateList = opt.SampleRateList
                    };

                    list.Add(aud);
                }
            }

            return new JALNOBEX.Common.Types.Options.AudioEncoderConfigurationOptions
            {
                Options = list.ToArray()
            };
        }
    }
}
