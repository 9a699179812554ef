/*
 * Converts video encoder configurations between the NVR type and two ONVIF shapes,
 * VideoEncoderConfiguration and VideoEncoder2Configuration, and compares NVR configurations.
 * ToOnvif builds the first shape and fills an MPEG4 or H264 block per codec. ToOnvif2 passes a
 * fresh second shape to Marge, which overwrites fields on an existing instance. The ToCommonType
 * overloads read back: the first from the codec blocks, the second from flat GovLength, Profile
 * and Encoding fields. Array overloads convert element by element, and IsEqual compares encoding
 * values.
 */
namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    using System;
    using System.Collections.Generic;

    using JALNOBEX.Common.Types;
    using JALNOBEX.Onvif.Contract.Media2;
    using JALNOBEX.Onvif.Contract.Types;

    using EncodingProfiles = JALNOBEX.Common.Types.EncodingProfiles;
    using VideoEncoderConfiguration = JALNOBEX.NVR.Types.VideoEncoderConfiguration;
    using VideoEncoding = JALNOBEX.Onvif.Contract.Types.VideoEncoding;
    using VideoResolution = JALNOBEX.Onvif.Contract.Types.VideoResolution;
    using Mpeg4Profile = JALNOBEX.Onvif.Contract.Types.Mpeg4Profile;
    using H264Profile = JALNOBEX.Onvif.Contract.Types.H264Profile;

    public static class VideoEncoderConfigurationExtension
    {
        #region Conver interface

        /// <summary>
        /// Method to curver common type to onvif type
        /// </summary>
        /// <param name="conf">Common type</param>
        /// <returns>Onvif type</returns>
        public static JALNOBEX.Onvif.Contract.Types.VideoEncoderConfiguration ToOnvif(
            this NVR.Types.VideoEncoderConfiguration conf,
            bool setIdAsToken)
        {
            // Null input gives null. When setIdAsToken is true, the numeric Id as a string becomes
            // the ONVIF token instead of Token.
            if (conf != null)
            {
                var retConf = new JALNOBEX.Onvif.Contract.Types.VideoEncoderConfiguration();
                retConf.Name = conf.Name;
                retConf.token = setIdAsToken ? conf.Id.ToString() : conf.Token;
                // The cast to int drops any fractional frame rate, e.g. 12.5 gives 12, whereas
                // Marge assigns FPS without this cast.
                retConf.RateControl = new VideoRateControl()
                                          {
                                              FrameRateLimit = (int)conf.FPS,
                                              BitrateLimit = conf.Bitrate
                                          };
                // VideoResolution is read without a null check, so it has to be set before
                // conversion.
                retConf.Resolution = new VideoResolution()
                                         {
                                             Width = conf.VideoResolution.Width,
                                             Height = conf.VideoResolution.Height
                                         };
                // UseCount is always written as 1, here and in Marge.
                retConf.UseCount = 1;
                retConf.Quality = conf.Quality;

                // Only JPEG, MPEG4 and H264 are handled. Any other encoding leaves Encoding at its
                // default and attaches no codec block. MPEG4 and H264 carry GOP length and profile
                // inside their own blocks.
                switch (conf.VideoEncoding)
                {
                    case VideoEncodingType.JPEG:
                        retConf.Encoding = VideoEncoding.JPEG;
                        break;
                    case VideoEncodingType.MPEG4:
                        retConf.Encoding = VideoEncoding.MPEG4;
                        retConf.MPEG4 = FillMp4Configuration(conf);
                        break;
                    case VideoEncodingType.H264:
                        retConf.Encoding = VideoEncoding.H264;
                        retConf.H264 = FillH264Configuration(conf);
                        break;
                }

                // Port, TTL and AutoStart are bundled with the address into the ONVIF multicast
                // block.
                retConf.Multicast = conf.MulticastAddress.ToOnvif(conf.MulticastPort, conf.TTL, conf.AutoStart);
                return retConf;
            }

            return null;
        }

        /// <summary>
        /// Writes the NVR values onto the given VideoEncoder2Configuration and returns that same
        /// instance, so fields not set here keep their previous values. A null conf returns null
        /// without touching oldConfig. A null oldConfig throws on the first assignment.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.VideoEncoder2Configuration Marge(this VideoEncoderConfiguration conf, JALNOBEX.Onvif.Contract.Types.VideoEncoder2Configuration oldConfig, bool setIdAsToken)
        {
            if (conf == null)
            {
                return null;
            }

            oldConfig.Name = conf.Name;
            oldConfig.token = setIdAsToken ? conf.Id.ToString() : conf.Token;
            // ConstantBitRateSpecified is always true, so the constant bit rate flag is sent even
            // when it is false.
            oldConfig.RateControl = new VideoRateControl2()
                                        {
                                            FrameRateLimit = conf.FPS,
                                            BitrateLimit = conf.Bitrate,
                                            ConstantBitRate = conf.ConstantBitRate,
                                            ConstantBitRateSpecified = true
                                        };
            oldConfig.Resolution = new VideoResolution2()
                                       {
                                           Width = conf.VideoResolution.Width,
                                           Height = conf.VideoResolution.Height
                                       };
            oldConfig.UseCount = 1;
            oldConfig.Quality = conf.Quality;

            // JPEG carries no GOP length or profile, so these are written only for other
            // encodings.
            if (conf.VideoEncoding != VideoEncodingType.JPEG)
            {
                // A CompressionProfile of 0 leaves whatever Profile oldConfig already had, instead
                // of converting it.
                if (conf.CompressionProfile != 0)
                {
                    oldConfig.Profile = JALNOBEX.Onvif.Contract.Media2.EncodingProfiles.ToOnvif2(conf.CompressionProfile);
                }

                oldConfig.GovLength = conf.GopSize;
                oldConfig.GovLengthSpecified = true;
            }

            // Encoding is mapped by the enum's integer value through the shared StreamEncoding
            // converter, unlike the explicit switch in ToOnvif.
            oldConfig.Encoding = StreamEncoding.ToOnvif2((int)conf.VideoEncoding);
            oldConfig.Multicast = conf.MulticastAddress.ToOnvif(conf.MulticastPort, conf.TTL, conf.AutoStart);
            return oldConfig;
        }

        /// <summary>
        /// Because this goes through Marge, a null conf returns null, and every field Marge skips
        /// keeps the default of a new instance.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.VideoEncoder2Configuration ToOnvif2(
            this NVR.Types.VideoEncoderConfiguration conf,
            bool setIdAsToken)
        {
            return conf.Marge(new JALNOBEX.Onvif.Contract.Types.VideoEncoder2Configuration(), setIdAsToken);
        }

        /// <summary>
        /// Only AdvancedSimple maps to ASP; every other profile value, including 0, becomes SP.
        /// </summary>
        private static Mpeg4Configuration FillMp4Configuration(this NVR.Types.VideoEncoderConfiguration conf)
        {
            var mpg4conf = new Mpeg4Configuration() { GovLength = conf.GopSize };
            if (conf.CompressionProfile == (int)EncodingProfiles.AdvancedSimple)
            {
                mpg4conf.Mpeg4Profile = Mpeg4Profile.ASP;
            }
            else
            {
                mpg4conf.Mpeg4Profile = Mpeg4Profile.SP;
            }

            return mpg4conf;
        }

        /// <summary>
        /// Maps the four H264 profiles, and any other CompressionProfile value leaves H264Profile
        /// at its default.
        /// </summary>
        private static H264Configuration FillH264Configuration(this NVR.Types.VideoEncoderConfiguration conf)
        {
            var mpg4conf = new H264Configuration() { GovLength = conf.GopSize };
            switch ((EncodingProfiles)conf.CompressionProfile)
            {
                case EncodingProfiles.Baseline:
                    mpg4conf.H264Profile = H264Profile.Baseline;
                    break;

                case EncodingProfiles.High:
                    mpg4conf.H264Profile = H264Profile.High;
                    break;

                case EncodingProfiles.Main:
                    mpg4conf.H264Profile = H264Profile.Main;
                    break;

                case EncodingProfiles.Extended:
                    mpg4conf.H264Profile = H264Profile.Extended;
                    break;
            }
            return mpg4conf;
        }

        /// <summary>
        /// Method to convert onvif type to common
        /// </summary>
        /// <param name="Configuration">Onvif Type</param>
        /// <returns>Common type</returns>
        public static NVR.Types.VideoEncoderConfiguration ToCommonType(this JALNOBEX.Onvif.Contract.Types.VideoEncoderConfiguration Configuration)
        {
            if (Configuration == null)
            {
                return null;
            }
            // RateControl and Resolution are read without null checks, so both must be present.
            var retConfig = new NVR.Types.VideoEncoderConfiguration
            {
                Name = Configuration.Name,
                Token = Configuration.token,
                FPS = Configuration.RateControl.FrameRateLimit,
                Bitrate = Configuration.RateControl.BitrateLimit,
                VideoResolution = new JALNOBEX.Common.Types.VideoResolution()
                    {
                        Width = Configuration.Resolution.Width,
                        Height = Configuration.Resolution.Height
                    },
                Quality = Configuration.Quality
            };

            // Profile and GOP length come from the codec block that matches Encoding, and that
            // block is read without a null check. An unmatched profile leaves CompressionProfile
            // at its default, and JPEG sets neither CompressionProfile nor GopSize.
            switch (Configuration.Encoding)
            {
                case VideoEncoding.H264:
                    retConfig.VideoEncoding = VideoEncodingType.H264;
                    switch (Configuration.H264.H264Profile)
                    {
                        case H264Profile.Baseline:
                            retConfig.CompressionProfile = (int)EncodingProfiles.Baseline;
                            break;
                        case H264Profile.High:
                            retConfig.CompressionProfile = (int)EncodingProfiles.High;
                            break;
                        case H264Profile.Main:
                            retConfig.CompressionProfile = (int)EncodingProfiles.Main;
                            break;
                        case H264Profile.Extended:
                            retConfig.CompressionProfile = (int)EncodingProfiles.Extended;
                            break;
                    }
                    retConfig.GopSize = Configuration.H264.GovLength;
                    break;

                case VideoEncoding.MPEG4:
                    retConfig.VideoEncoding = VideoEncodingType.MPEG4;
                    switch (Configuration.MPEG4.Mpeg4Profile)
                    {
                        case Mpeg4Profile.SP:
                            retConfig.CompressionProfile = (int)EncodingProfiles.Simple;
                            break;
                        case Mpeg4Profile.ASP:
                            retConfig.CompressionProfile = (int)EncodingProfiles.AdvancedSimple;
                            break;
                    }
                    retConfig.GopSize = Configuration.MPEG4.GovLength;
                    break;

                case VideoEncoding.JPEG:
                    retConfig.VideoEncoding = VideoEncodingType.JPEG;
                    break;
            }

            // Multicast is optional; without it the multicast fields keep their defaults. The
            // address comes from IPv4Address when Type is IPv4 and from IPv6Address otherwise.
            if (Configuration.Multicast != null)
            {
                if (Configuration.Multicast.Address != null)
                {
                    retConfig.MulticastAddress = Configuration.Multicast.Address.Type == IPType.IPv4 ? Configuration.Multicast.Address.IPv4Address : Configuration.Multicast.Address.IPv6Address;
                }
                retConfig.MulticastPort = Configuration.Multicast.Port;
                retConfig.TTL = Configuration.Multicast.TTL;
                retConfig.AutoStart = Configuration.Multicast.AutoStart;
            }
            return retConfig;
        }

        /// <summary>
        /// Reads the Media2 shape, where encoding, GOP length and profile are flat fields converted
        /// by shared mappers instead of nested codec blocks.
        /// </summary>
        public static NVR.Types.VideoEncoderConfiguration ToCommonType(this JALNOBEX.Onvif.Contract.Types.VideoEncoder2Configuration Configuration)
        {
            if (Configuration == null)
            {
                return null;
            }
            // ConstantBitRate counts as true only when it is also marked specified. The converted
            // encoding is cast straight to VideoEncodingType, mirroring the integer cast in Marge.
            var retConfig = new NVR.Types.VideoEncoderConfiguration
            {
                Name = Configuration.Name,
                Token = Configuration.token,
                FPS = Configuration.RateControl.FrameRateLimit,
                Bitrate = Configuration.RateControl.BitrateLimit,
                ConstantBitRate = Configuration.RateControl.ConstantBitRateSpecified && Configuration.RateControl.ConstantBitRate,
                VideoResolution = new JALNOBEX.Common.Types.VideoResolution()
                {
                    Width = Configuration.Resolution.Width,
                    Height = Configuration.Resolution.Height
                },
                VideoEncoding = (VideoEncodingType)StreamEncoding.ToCommon(Configuration.Encoding),
                Quality = Configuration.Quality,
                GopSize = Configuration.GovLength,
                CompressionProfile = JALNOBEX.Onvif.Contract.Media2.EncodingProfiles.ToCommon(Configuration.Profile)
            };

            // Multicast handling is the same as in the first ToCommonType overload.
            if (Configuration.Multicast != null)
            {
                if (Configuration.Multicast.Address != null)
                {
                    retConfig.MulticastAddress = Configuration.Multicast.Address.Type == IPType.IPv4 ? Configuration.Multicast.Address.IPv4Address : Configuration.Multicast.Address.IPv6Address;
                }
                retConfig.MulticastPort = Configuration.Multicast.Port;
                retConfig.TTL = Configuration.Multicast.TTL;
                retConfig.AutoStart = Configuration.Multicast.AutoStart;
            }
            return retConfig;
        }

        /// <summary>
        /// Method to convert array of NVR.Types.VideoEncoderConfiguration types to onvif types
        /// </summary>
        /// <param name="srcs">Array srcs</param>
        /// <returns>Array of onvif types</returns>
        public static JALNOBEX.Onvif.Contract.Types.VideoEncoderConfiguration[] ToOnvif(
            this VideoEncoderConfiguration[] srcs,
            bool setIdAsToken)
        {
            // A null array gives an empty array. A null element becomes a null entry, because
            // ToOnvif returns null for null.
            var retEncoderConfigurations = new List<JALNOBEX.Onvif.Contract.Types.VideoEncoderConfiguration>();

            if (srcs != null)
            {
                foreach (var src in srcs)
                {
                    retEncoderConfigurations.Add(src.ToOnvif(setIdAsToken));
                }
            }

            return retEncoderConfigurations.ToArray();
        }

        /// <summary>
        /// Method to convert array of NVR.Types.VideoEncoderConfiguration types to onvif types
        /// </summary>
        /// <param name="srcs">Array srcs</param>
        /// <returns>Array of onvif types</returns>
        public static JALNOBEX.Onvif.Contract.Types.VideoEncoder2Configuration[] ToOnvif2(
            this VideoEncoderConfiguration[] srcs,
            bool setIdAsToken)
        {
            // Same behaviour as the array ToOnvif, producing Media2 configurations through
            // ToOnvif2.
            var retEncoderConfigurations = new List<JALNOBEX.Onvif.Contract.Types.VideoEncoder2Configuration>();

            if (srcs != null)
            {
                foreach (var src in srcs)
                {
                    retEncoderConfigurations.Add(src.ToOnvif2(setIdAsToken));
                }
            }

            return retEncoderConfigurations.ToArray();
        }
        #endregion

        /// <summary>
        /// Two nulls are equal and one null is not. Only bitrate, constant bit rate, encoding,
        /// profile, FPS, GOP size and resolution are compared, so configurations that differ only
        /// in name, token, quality or multicast count as equal.
        /// </summary>
        public static bool IsEqual(this VideoEncoderConfiguration conf1, VideoEncoderConfiguration conf2)
        {
            if (conf1 == null && conf2 == null)
            {
                return true;
            }

            if ((conf1 != null && conf2 == null) || (conf1 == null && conf2 != null))
            {
                return false;
            }

            if (conf1.Bitrate != conf2.Bitrate)
            {
                return false;
            }

            if (conf1.ConstantBitRate != conf2.ConstantBitRate)
            {
                return false;
            }

            if (conf1.VideoEncoding != conf2.VideoEncoding)
            {
                return false;
            }

            if (conf1.CompressionProfile != conf2.CompressionProfile)
            {
                return false;
            }

            if (conf1.FPS != conf2.FPS)
            {
                return false;
            }

            if (conf1.GopSize != conf2.GopSize)
            {
                return false;
            }

            // VideoResolution is dereferenced on both sides, so a null resolution throws here once
            // all earlier fields match.
            if (conf1.VideoResolution.Height != conf2.VideoResolution.Height)
            {
                return false;
            }

            if (conf1.VideoResolution.Width != conf2.VideoResolution.Width)
            {
                return false;
            }

            return true;
        }
    }
}
