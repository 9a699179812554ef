/*
 * Maps NVR profiles to contract profiles in two shapes: the classic Profile and the Media2
 * MediaProfile with its ConfigurationSet. It also maps both shapes back to the common Profile.
 * Outgoing profiles take their token from the profile Id. When a PTZ configuration exists, it gets
 * spaces, a default speed and limits that are fixed values, and only its name and tokens come from
 * the source. Incoming profiles keep the contract token and rebuild PTZ from tokens plus a
 * caller-supplied provider id. The setIdAsToken flag is passed down to each configuration mapper
 * and also chooses the PTZ tokens.
 */
using System.Collections.Generic;
using System.Linq;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.Onvif.Contract.Types;
using Contract = JALNOBEX.Onvif.Contract;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class ProfileExtension
    {
        /// <summary>
        /// The profile token is always the Id string, whatever setIdAsToken says. The flag only
        /// affects nested configurations and PTZ tokens. The source and encoder mappers are called
        /// directly on possibly null properties, so null handling is left to them. Audio decoder
        /// and output go into an Extension object that is always created.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.Profile ToOnvif(this Profile prof, bool setIdAsToken, bool useMedia2)
        {
            if (prof != null)
            {
                JALNOBEX.Onvif.Contract.Types.Profile onvifProf = new JALNOBEX.Onvif.Contract.Types.Profile
                {
                    Name = prof.Name,
                    token = prof.Id.ToString(),
                    AudioEncoderConfiguration = prof.AudioEncoderConfiguration.ToOnvif(setIdAsToken),
                    AudioSourceConfiguration = prof.AudioSourceConfiguration.ToOnvif(setIdAsToken),
                    VideoSourceConfiguration = prof.VideoSourceConfiguration.ToOnvif(setIdAsToken),
                    VideoEncoderConfiguration = prof.VideoEncoderConfiguration.ToOnvif(setIdAsToken),
                    Extension = new JALNOBEX.Onvif.Contract.Types.ProfileExtension { AudioDecoderConfiguration = prof.AudioDecoderConfiguration.ToOnvif(), AudioOutputConfiguration = prof.AudioOutputConfiguration.ToOnvif() },
                    @fixed = prof.Fixed, fixedSpecified = true
                };


                // Without a source PTZ configuration the contract profile has no PTZ configuration
                // at all.
                if (prof.PTZConfiguration != null)
                {
                    onvifProf.PTZConfiguration = new Contract.Types.PTZConfiguration()
                    {
                        Name = prof.PTZConfiguration.NodeConfig != null ? prof.PTZConfiguration.NodeConfig.Name : string.Empty,
                        token = setIdAsToken && prof.PTZConfiguration.NodeConfig != null ? prof.PTZConfiguration.NodeConfig.Id.ToString() : prof.PTZConfiguration.ConfigToken,
                        NodeToken = setIdAsToken && prof.PTZConfiguration.NodeConfig != null ? prof.PTZConfiguration.NodeConfig.Id.ToString() : prof.PTZConfiguration.NodeConfig != null ? prof.PTZConfiguration.NodeConfig.Token : string.Empty,
                        DefaultAbsolutePantTiltPositionSpace = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace",
                        DefaultAbsoluteZoomPositionSpace = "http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace",
                        DefaultContinuousPanTiltVelocitySpace = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/VelocityGenericSpace",
                        DefaultContinuousZoomVelocitySpace = "http://www.onvif.org/ver10/tptz/ZoomSpaces/VelocityGenericSpace",
                        DefaultRelativePanTiltTranslationSpace = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/TranslationGenericSpace",
                        DefaultRelativeZoomTranslationSpace = "http://www.onvif.org/ver10/tptz/ZoomSpaces/TranslationGenericSpace",
                        DefaultPTZSpeed = new Contract.Types.PTZSpeed()
                        {
                            PanTilt = new Contract.Types.Vector2D()
                            {
                                x = 0f,
                                y = 0f,
                                space = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/GenericSpeedSpace"
                            },
                            Zoom = new Contract.Types.Vector1D()
                            {
                                x = 0f,
                                space = "http://www.onvif.org/ver10/tptz/ZoomSpaces/ZoomGenericSpeedSpace"
                            }
                        },
                        PanTiltLimits = new Contract.Types.PanTiltLimits()
                        {
                            Range = new Contract.Types.Space2DDescription()
                            {
                                URI = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace",
                                XRange = new Contract.Types.FloatRange()
                                {
                                    Min = -1f,
                                    Max = 1f
                                },
                                YRange = new Contract.Types.FloatRange()
                                {
                                    Min = -1f,
                                    Max = 1f
                                }
                            }
                        },
                        ZoomLimits = new Contract.Types.ZoomLimits()
                        {
                            Range = new Contract.Types.Space1DDescription()
                            {
                                URI = "http://www.onvif.org/ver10/tptz/ZoomSpaces/ZoomGenericSpeedSpace",
                                XRange = new Contract.Types.FloatRange()
                                {
                                    Min = 0f,
                                    Max = 1f
                                }
                            }
                        }
                    };
                }

                return onvifProf;
            }

            return null;
        }

        /// <summary>
        /// Media2 form. The null-conditional calls leave a missing configuration null without
        /// invoking its mapper. The encoders use the ToOnvif2 variants, while the sources reuse the
        /// classic mappers. The ConfigurationSet is always created, and audio decoder and output
        /// are not placed in it.
        /// </summary>
        public static MediaProfile ToOnvif2(this Profile prof, bool setIdAsToken)
        {
            if (prof != null)
            {
                MediaProfile onvifProf = new MediaProfile()
                {
                    Name = prof.Name,
                    token = prof.Id.ToString(),
                    Configurations = new ConfigurationSet()
                    {
                        VideoSource = prof.VideoSourceConfiguration?.ToOnvif(setIdAsToken),
                        VideoEncoder = prof.VideoEncoderConfiguration?.ToOnvif2(setIdAsToken),
                        AudioSource = prof.AudioSourceConfiguration?.ToOnvif(setIdAsToken),
                        AudioEncoder = prof.AudioEncoderConfiguration?.ToOnvif2(setIdAsToken)
                    },
                    @fixed = prof.Fixed, fixedSpecified = true
                };

                if (prof.PTZConfiguration != null)
                {
                    // Same fixed PTZ contents and token rules as the classic mapper, stored under
                    // Configurations.PTZ instead of on the profile.
                    onvifProf.Configurations.PTZ = new Contract.Types.PTZConfiguration()
                    {
                        Name = prof.PTZConfiguration.NodeConfig != null ? prof.PTZConfiguration.NodeConfig.Name : string.Empty,
                        token = setIdAsToken && prof.PTZConfiguration.NodeConfig != null ? prof.PTZConfiguration.NodeConfig.Id.ToString() : prof.PTZConfiguration.ConfigToken,
                        NodeToken = setIdAsToken && prof.PTZConfiguration.NodeConfig != null ? prof.PTZConfiguration.NodeConfig.Id.ToString() : prof.PTZConfiguration.NodeConfig != null ? prof.PTZConfiguration.NodeConfig.Token : string.Empty,
                        DefaultAbsolutePantTiltPositionSpace = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace",
                        DefaultAbsoluteZoomPositionSpace = "http://www.onvif.org/ver10/tptz/ZoomSpaces/PositionGenericSpace",
                        DefaultContinuousPanTiltVelocitySpace = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/VelocityGenericSpace",
                        DefaultContinuousZoomVelocitySpace = "http://www.onvif.org/ver10/tptz/ZoomSpaces/VelocityGenericSpace",
                        DefaultRelativePanTiltTranslationSpace = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/TranslationGenericSpace",
                        DefaultRelativeZoomTranslationSpace = "http://www.onvif.org/ver10/tptz/ZoomSpaces/TranslationGenericSpace",
                        DefaultPTZSpeed = new Contract.Types.PTZSpeed()
                        {
                            PanTilt = new Contract.Types.Vector2D()
                            {
                                x = 0f,
                                y = 0f,
                                space = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/GenericSpeedSpace"
                            },
                            Zoom = new Contract.Types.Vector1D()
                            {
                                x = 0f,
                                space = "http://www.onvif.org/ver10/tptz/ZoomSpaces/ZoomGenericSpeedSpace"
                            }
                        },
                        PanTiltLimits = new Contract.Types.PanTiltLimits()
                        {
                            Range = new Contract.Types.Space2DDescription()
                            {
                                URI = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/PositionGenericSpace",
                                XRange = new Contract.Types.FloatRange()
                                {
                                    Min = -1f,
                                    Max = 1f
                                },
                                YRange = new Contract.Types.FloatRange()
                                {
                                    Min = -1f,
                                    Max = 1f
                                }
                            }
                        },
                        ZoomLimits = new Contract.Types.ZoomLimits()
                        {
                            Range = new Contract.Types.Space1DDescription()
                            {
                                URI = "http://www.onvif.org/ver10/tptz/ZoomSpaces/ZoomGenericSpeedSpace",
                                XRange = new Contract.Types.FloatRange()
                                {
                                    Min = 0f,
                                    Max = 1f
                                }
                            }
                        }
                    };
                }

                return onvifProf;
            }

            return null;
        }
        
        /// <summary>
        /// Token comes from the contract token, not from an Id. PTZ is rebuilt minimally: config
        /// token, node token, and the provider id string as Protocol. Names, spaces and limits of
        /// the incoming PTZ configuration are not kept.
        /// </summary>
        public static Profile ToCommonType(this Contract.Types.Profile profile, System.Guid ptzProviderId)
        {
            if (profile != null)
            {
                Profile commProf = new Profile
                {
                    Name = profile.Name,
                    Token = profile.token,
                    AudioSourceConfiguration = profile.AudioSourceConfiguration?.ToCommonType(),
                    VideoSourceConfiguration = profile.VideoSourceConfiguration?.ToCommonType(),
                    AudioEncoderConfiguration = profile.AudioEncoderConfiguration?.ToCommonType(),
                    VideoEncoderConfiguration = profile.VideoEncoderConfiguration?.ToCommonType(),
                    Fixed = profile.@fixed
                };

                if (profile.PTZConfiguration != null)
                {
                    commProf.PTZConfiguration = new PTZConfiguration
                    {
                        ConfigToken = profile.PTZConfiguration.token,
                        NodeConfig = new PTZNode
                        {
                            Token = profile.PTZConfiguration.NodeToken,
                            Protocol = ptzProviderId.ToString()
                        }
                    };
                }

                // Without an Extension the audio decoder and output stay unset. When it is
                // present, both mappers are called even if the inner configurations are null.
                if (profile.Extension != null)
                {
                    commProf.AudioDecoderConfiguration =
                        profile.Extension.AudioDecoderConfiguration.ToCommonType();
                    commProf.AudioOutputConfiguration =
                        profile.Extension.AudioOutputConfiguration.ToCommonType();
                }


                return commProf;
            }

            return null;
        }

        /// <summary>
        /// Media2 inverse. A null Configurations leaves every configuration null, and audio decoder
        /// and output are read from the set directly rather than from an extension.
        /// </summary>
        public static Profile ToCommonType(this Contract.Types.MediaProfile profile, System.Guid ptzProviderId)
        {
            if (profile != null)
            {
                Profile commProf = new Profile
                {
                    Name = profile.Name,
                    Token = profile.token,
                    AudioSourceConfiguration = profile.Configurations?.AudioSource?.ToCommonType(),
                    VideoSourceConfiguration = profile.Configurations?.VideoSource?.ToCommonType(),
                    AudioEncoderConfiguration = profile.Configurations?.AudioEncoder?.ToCommonType(),
                    VideoEncoderConfiguration = profile.Configurations?.VideoEncoder?.ToCommonType(),
                    AudioDecoderConfiguration = profile.Configurations?.AudioDecoder?.ToCommonType(),
                    AudioOutputConfiguration = profile.Configurations?.AudioOutput?.ToCommonType(),
                    Fixed = profile.@fixed
                };

                // PTZ is rebuilt only when both Configurations and its PTZ entry exist, with the
                // same minimal token-plus-provider shape.
                if (profile.Configurations?.PTZ != null)
                {
                    commProf.PTZConfiguration = new PTZConfiguration
                    {
                        ConfigToken = profile.Configurations?.PTZ.token,
                        NodeConfig = new PTZNode
                        {
                            Token = profile.Configurations?.PTZ.NodeToken,
                            Protocol = ptzProviderId.ToString()
                        }
                    };
                }


                return commProf;
            }

            return null;
        }

        /// <summary>
        /// A null array gives an empty array, not null. When useMedia2 is true, profiles whose
        /// video encoder is H265 are left out, and profiles without a video encoder are kept.
        /// Example: profiles using H264, H265 and no encoder give two results with useMedia2 true
        /// and three with it false.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.Profile[] ToOnvif(this Profile[] profiles, bool setIdAsToken, bool useMedia2)
        {
            var res = new List<JALNOBEX.Onvif.Contract.Types.Profile>();

            if (profiles != null)
            {
                foreach (Profile prof in profiles)
                {
                    if (!useMedia2 || prof.VideoEncoderConfiguration == null || prof.VideoEncoderConfiguration.VideoEncoding != VideoEncodingType.H265)
                        res.Add(prof.ToOnvif(setIdAsToken, useMedia2));
                }
            }

            return res.ToArray();
        }

        /// <summary>
        /// No encoding filter here. A null array gives an empty array, and a null element gives a
        /// null entry.
        /// </summary>
        public static MediaProfile[] ToOnvif2(this Profile[] profiles, bool setIdAsToken)
        {
            var res = new List<MediaProfile>();

            if (profiles != null)
            {
                foreach (Profile prof in profiles)
                {
                    res.Add(prof.ToOnvif2(setIdAsToken));
                }
            }

            return res.ToArray();
        }
    }
}
