/*
 * Converts video encoder option sets between the common NVR model and the ONVIF contract types, in
 * both directions, for both the Media shape and the Media2 shape. The Media shape is one object
 * with a JPEG, an MPEG4 and an H264 slot plus a bitrate extension. The Media2 shape has one entry
 * per encoding. The public methods walk the input and pass each encoding to private Fill helpers,
 * which copy resolutions, frame rates, GOV length and profiles field by field. Frame rates are a
 * list in the common model but a range in Media, so they are reduced to min and max going out and
 * expanded to every whole step coming back.
 */
using System.Collections.Generic;
using System.Linq;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Onvif.Contract.Media2;
using JALNOBEX.Onvif.Contract.Types;
using EncodingProfiles = JALNOBEX.Common.Types.EncodingProfiles;
using VideoEncoderConfigurationOptions = JALNOBEX.Common.Types.Options.VideoEncoderConfigurationOptions;
using IntRange = JALNOBEX.Onvif.Contract.Types.IntRange;
using FloatRange = JALNOBEX.Onvif.Contract.Types.FloatRange;
using JpegOptions = JALNOBEX.Onvif.Contract.Types.JpegOptions;
using Mpeg4Options = JALNOBEX.Onvif.Contract.Types.Mpeg4Options;
using H264Options = JALNOBEX.Onvif.Contract.Types.H264Options;
using Mpeg4Profile = JALNOBEX.Onvif.Contract.Types.Mpeg4Profile;
using H264Profile = JALNOBEX.Onvif.Contract.Types.H264Profile;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    using Common = JALNOBEX.Common;

    public static class VideoEncoderConfigurationOptionsExtension
    {
        /// <summary>Wandelt VideoEncoderConfigurationOptions des Media2 Typen in den des Media Typen um.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.VideoEncoderConfigurationOptions ToOnvif(this VideoEncoderConfigurationOptions options)
        {
            // A null input yields null rather than an empty Media object, so callers must check
            // the result.
            if(options == null)
            {
                return null;
            }

            // The Media object has one slot per codec. If the common input holds two entries with
            // the same encoding, the later entry replaces the earlier one in that slot and in its
            // bitrate extension.
            JALNOBEX.Onvif.Contract.Types.VideoEncoderConfigurationOptions retVal = new JALNOBEX.Onvif.Contract.Types.VideoEncoderConfigurationOptions();
            // The Options array must be non-null here, because it is enumerated directly and a
            // null array throws.
            foreach (EncodingOptions enc in options.Options)
            {
                // The extension is created once, the first time any encoding carries a bitrate
                // range, and all codecs then share it. It must exist before the switch because
                // each case writes into its own codec slot of it. If no entry has a bitrate range,
                // Extension stays null.
                if(enc.BitrateRange != null && retVal.Extension == null)
                {
                    retVal.Extension = new VideoEncoderOptionsExtension();
                }

                // There is one quality range per result but one per encoding in the input, so each
                // pass with a range overwrites it and the last such range is what remains. The
                // float bounds are cast to int and truncated, so 2.9 to 9.7 becomes 2 to 9.
                retVal.QualityRange = enc.QualityRange == null ? retVal.QualityRange : new IntRange
                {
                    Min = (int)enc.QualityRange.Min,
                    Max = (int)enc.QualityRange.Max
                };


                // Only JPEG, MPEG4 and H264 have Media slots. Any other encoding goes to default
                // and contributes nothing beyond the quality range already applied above.
                switch (enc.Encoding)
                {
                    case VideoEncodingType.JPEG:
                        // For JPEG the helper writes the common GOV length range into the encoding
                        // interval range, because JPEG options have no GOV field.
                        retVal.JPEG = enc.FillJpegOptions(new JpegOptions());
                        if(enc.BitrateRange != null)
                        {
                            // The bitrate bounds are copied unchanged into the codec's own slot of
                            // the shared extension.
                            retVal.Extension.JPEG = new JpegOptions2();
                            retVal.Extension.JPEG.BitrateRange = new IntRange()
                            {
                                Min = enc.BitrateRange.Min,Max = enc.BitrateRange.Max
                            };
                        }
                        break;
                    case VideoEncodingType.MPEG4:
                        // The MPEG-4 helper fills frame rates, resolutions and GOV length. Its
                        // profile list does not depend on this entry.
                        retVal.MPEG4 = enc.FillMp4Options(new Mpeg4Options());
                        if (enc.BitrateRange != null)
                        {
                            retVal.Extension.MPEG4 = new Mpeg4Options2();
                            retVal.Extension.MPEG4.BitrateRange = new IntRange()
                            {
                                Min = enc.BitrateRange.Min,
                                Max = enc.BitrateRange.Max
                            };
                        }
                        break;
                    case VideoEncodingType.H264:
                        // The H264 helper fills frame rates, resolutions and GOV length. Its
                        // profile list does not depend on this entry.
                        retVal.H264 = enc.FillH264Options(new H264Options());
                        if (enc.BitrateRange != null)
                        {
                            retVal.Extension.H264 = new H264Options2();
                            retVal.Extension.H264.BitrateRange = new IntRange()
                            {
                                Min = enc.BitrateRange.Min,
                                Max = enc.BitrateRange.Max
                            };
                        }
                        break;
                    default:
                        continue;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Creats a valid media2 device response from the commmon type VideoEncoderConfigurationOptions
        /// </summary>
        /// <param name="options">options to parse from</param>
        /// <returns>a valid media2 response message</returns>
        public static JALNOBEX.Onvif.Contract.Types.GetVideoEncoderConfigurationOptionsResponse ToOnvif2(this VideoEncoderConfigurationOptions options)
        {
            // The response is created before the null check, so a null input or a null Options
            // array returns a response with Options left unset instead of null.
            JALNOBEX.Onvif.Contract.Types.GetVideoEncoderConfigurationOptionsResponse retVal = new JALNOBEX.Onvif.Contract.Types.GetVideoEncoderConfigurationOptionsResponse();
            if(options?.Options == null)
            {
                return retVal;
            }
            List<JALNOBEX.Onvif.Contract.Types.VideoEncoder2ConfigurationOptions> optionsList = new List<JALNOBEX.Onvif.Contract.Types.VideoEncoder2ConfigurationOptions>();
            // Each common entry becomes exactly one Media2 entry, in the same order, so repeated
            // encodings are kept rather than merged.
            foreach(EncodingOptions encOptions in options.Options)
            {
                // The quality range keeps its float bounds here, unlike the truncation to int in
                // ToOnvif. Missing ranges stay null, but missing resolutions become an empty
                // array. The GOV length is sent as a two-element array, so 1 to 60 becomes [1,
                // 60]. FillOptions reads such an array back with Min() and Max().
                JALNOBEX.Onvif.Contract.Types.VideoEncoder2ConfigurationOptions encoder2Options = new JALNOBEX.Onvif.Contract.Types.VideoEncoder2ConfigurationOptions
                {
                    QualityRange = encOptions.QualityRange == null ? null : new FloatRange() { Min = encOptions.QualityRange.Min,Max = encOptions.QualityRange.Max},
                    BitrateRange = encOptions.BitrateRange == null ? null : new IntRange() { Min = encOptions.BitrateRange.Min,Max = encOptions.BitrateRange.Max},
                    FrameRatesSupported = encOptions.FrameRates,
                    GovLengthRange = encOptions.GovLengthRange == null ? null : new int[] {encOptions.GovLengthRange.Min, encOptions.GovLengthRange.Max},
                    ResolutionsAvailable = encOptions.ResolutionsAvailable == null ? new VideoResolution2[] {} : encOptions.ResolutionsAvailable.Select(i => new VideoResolution2 { Height = i.Height,Width = i.Width}).ToArray()
                };
                // The constant bitrate value copied on the next line is only flagged as specified
                // when a bitrate range exists.
                encoder2Options.ConstantBitRateSupportedSpecified = encoder2Options.BitrateRange != null;
                encoder2Options.ConstantBitRateSupported = encOptions.ConstantBitRateSupported;

                //Profiles
                List<string> profileNames = new List<string>();
                // A null profile list leaves the names list empty, so ProfilesSupported becomes an
                // empty array rather than null.
                if (encOptions.Profiles != null)
                {
                    foreach (EncodingProfiles p in encOptions.Profiles)
                    {
                        // Each profile is passed as its integer enum value, so the conversion
                        // depends on the numeric values of the common EncodingProfiles enum.
                        profileNames.Add(JALNOBEX.Onvif.Contract.Media2.EncodingProfiles.ToOnvif2((int)p));
                    }
                }
                encoder2Options.ProfilesSupported = profileNames.ToArray();
                //Encoding
                encoder2Options.Encoding = StreamEncoding.ToOnvif2((int)encOptions.Encoding);
                // The encoding is likewise converted from its integer enum value before the entry
                // is added.
                optionsList.Add(encoder2Options);
            }

            retVal.Options = optionsList.ToArray();

            return retVal;
        }

        #region private
        /// <summary>
        /// Creats a mpeg4 encoding options if the parameter are valid.
        /// Else it returns a null value.
        /// </summary>
        /// <param name="mp4Options">common encoding options to convert to onvif media1 mpeg4 options</param>
        /// <param name="retVal">new object</param>
        /// <returns>encoding options or null</returns>
        private static Mpeg4Options FillMp4Options(this EncodingOptions mp4Options, Mpeg4Options retVal)
        {
            // Returns null only for a null source. Otherwise it fills the object passed in as
            // retVal and returns that same instance.
            if(mp4Options != null)
            {
                List<JALNOBEX.Onvif.Contract.Types.VideoResolution> reses = new List<JALNOBEX.Onvif.Contract.Types.VideoResolution>();
                // Null resolutions give an empty array, not null.
                if (mp4Options.ResolutionsAvailable != null)
                {
                    foreach (JALNOBEX.Common.Types.VideoResolution res in mp4Options.ResolutionsAvailable)
                    {
                        JALNOBEX.Onvif.Contract.Types.VideoResolution r = new JALNOBEX.Onvif.Contract.Types.VideoResolution
                        {
                            Width = res.Width,
                            Height = res.Height
                        };
                        reses.Add(r);
                    }
                }

                List<Mpeg4Profile> profiles = new List<Mpeg4Profile>();
                // The list is built from every value Enum.GetValues returns for EncodingProfiles,
                // so it is the same for any input. Simple maps to SP, AdvancedSimple maps to ASP,
                // and all other values are skipped.
                foreach (EncodingProfiles p in System.Enum.GetValues(typeof(EncodingProfiles)) as EncodingProfiles[])
                {
                    switch (p)
                    {
                        case EncodingProfiles.AdvancedSimple:
                            profiles.Add(Mpeg4Profile.ASP);
                            break;
                        case EncodingProfiles.Simple:
                            profiles.Add(Mpeg4Profile.SP);
                            break;
                        default:
                            continue;
                    }
                }

                // A range needs at least two listed rates; none or a single rate gives null.
                // Bounds are found with Min and Max and then truncated to int, so rates {30, 25,
                // 12.5} give Min 12 and Max 30.
                retVal.FrameRateRange =
                    mp4Options.FrameRates == null ||
                    mp4Options.FrameRates.Length < 2 ? null : new IntRange
                    {
                        Min = (int)mp4Options.FrameRates.Min(),
                        Max = (int)mp4Options.FrameRates.Max()
                    };
                retVal.ResolutionsAvailable = reses.ToArray();
                // The GOV bounds are copied unchanged. A missing range stays null.
                retVal.GovLengthRange = mp4Options.GovLengthRange == null? null : new IntRange
                    {
                        Min = mp4Options.GovLengthRange.Min,
                        Max = mp4Options.GovLengthRange.Max
                    };
                retVal.Mpeg4ProfilesSupported = profiles.ToArray();

                return retVal;
            }
            //else
            return null;
        }

        /// <summary>
        /// Creats a h264 encoding options if the parameter are valid.
        /// Else it returns a null value.
        /// </summary>
        /// <param name="h264Options"><see cref="EncodingOptions"/> like in Onvif Media2 profile include.</param>
        /// <param name="obj"><see cref="H264Options"/> object to fill values into.</param>
        private static H264Options FillH264Options(this EncodingOptions h264Options, H264Options obj)
        {
            // Returns null only for a null source. Otherwise it fills obj and returns that same
            // instance.
            if (h264Options != null)
            {
                List<JALNOBEX.Onvif.Contract.Types.VideoResolution> reses = new List<JALNOBEX.Onvif.Contract.Types.VideoResolution>();
                if (h264Options.ResolutionsAvailable != null)
                {
                    foreach (JALNOBEX.Common.Types.VideoResolution res in h264Options.ResolutionsAvailable)
                    {
                        JALNOBEX.Onvif.Contract.Types.VideoResolution r = new JALNOBEX.Onvif.Contract.Types.VideoResolution
                        {
                            Width = res.Width,
                            Height = res.Height
                        };
                        reses.Add(r);
                    }
                }

                List<H264Profile> profiles = new List<H264Profile>();
                // As in the MPEG-4 helper, the list comes from all enum values rather than from
                // the entry. Baseline, Main, Extended and High each map to the H264 profile of the
                // same name, and every other value is skipped.
                foreach (EncodingProfiles p in System.Enum.GetValues(typeof(EncodingProfiles)) as EncodingProfiles[])
                {
                    switch (p)
                    {
                        case EncodingProfiles.Baseline:
                            profiles.Add(H264Profile.Baseline);
                            break;
                        case EncodingProfiles.Main:
                            profiles.Add(H264Profile.Main);
                            break;
                        case EncodingProfiles.Extended:
                            profiles.Add(H264Profile.Extended);
                            break;
                        case EncodingProfiles.High:
                            profiles.Add(H264Profile.High);
                            break;
                        default:
                            continue;
                    }
                }

                // The same frame-rate rule applies as in the MPEG-4 helper: fewer than two rates
                // give null, and the bounds are truncated to int.
                obj.FrameRateRange =
                    h264Options.FrameRates == null ||
                    h264Options.FrameRates.Length < 2 ? null : new IntRange
                    {
                        Min = (int)h264Options.FrameRates.Min(),
                        Max = (int)h264Options.FrameRates.Max()
                    };
                obj.ResolutionsAvailable = reses.ToArray();
                obj.GovLengthRange = h264Options.GovLengthRange == null ? null : new IntRange
                    {
                        Min = h264Options.GovLengthRange.Min,
                        Max = h264Options.GovLengthRange.Max
                    };
                obj.H264ProfilesSupported = profiles.ToArray();

                return obj;
            }
            //else
            return null;
        }

        /// <summary>
        /// Converts one common entry to Media JPEG options and returns the filled retVal, or null
        /// for a null source. Bitrate is left to the caller, and no profile field is written.
        /// </summary>
        private static JpegOptions FillJpegOptions(this EncodingOptions jpgOptions, JpegOptions retVal)
        {
            if (jpgOptions != null)
            {
                List<JALNOBEX.Onvif.Contract.Types.VideoResolution> reses = new List<JALNOBEX.Onvif.Contract.Types.VideoResolution>();
                if (jpgOptions.ResolutionsAvailable != null)
                {
                    foreach (JALNOBEX.Common.Types.VideoResolution res in jpgOptions.ResolutionsAvailable)
                    {
                        JALNOBEX.Onvif.Contract.Types.VideoResolution r = new JALNOBEX.Onvif.Contract.Types.VideoResolution
                        {
                            Width = res.Width,
                            Height = res.Height
                        };
                        reses.Add(r);
                    }
                }

                // The GOV length range is reused as the JPEG encoding interval, so a GOV length of
                // 1 to 10 becomes an interval of 1 to 10.
                retVal.EncodingIntervalRange = jpgOptions.GovLengthRange == null ? null :new IntRange
                {
                    Min = jpgOptions.GovLengthRange.Min,
                    Max = jpgOptions.GovLengthRange.Max
                };
                // Rule as for the other codecs: at least two rates are needed, and the min and max
                // are truncated to int.
                retVal.FrameRateRange =
                    jpgOptions.FrameRates == null ||
                    jpgOptions.FrameRates.Length < 2 ? null : new IntRange
                    {
                        Min = (int)jpgOptions.FrameRates.Min(),
                        Max = (int)jpgOptions.FrameRates.Max()
                    };
                retVal.ResolutionsAvailable = reses.ToArray();

                return retVal;
            }

            //else
            return null;
        }
        #endregion
        
        /// <summary>
        /// Parses the current onvif type to a common video encoding options object.
        /// </summary>
        /// <param name="vidEncConfOpt">media1 encoding options</param>
        /// <returns>a valid common type or null if invalid</returns>
        public static VideoEncoderConfigurationOptions ToCommonType(this JALNOBEX.Onvif.Contract.Types.VideoEncoderConfigurationOptions vidEncConfOpt)
        {
            // Null input yields null. Otherwise a result is always returned, whose Options array
            // is empty when no codec slot is set.
            if(vidEncConfOpt == null)
            {
                return null;
            }

            // Media carries one integer quality range, which is widened here to a float range. The
            // same instance is passed to every Fill call below, so all resulting entries share one
            // QualityRange object.
            JALNOBEX.Common.Types.FloatRange qualityRange = vidEncConfOpt.QualityRange == null ? null : new JALNOBEX.Common.Types.FloatRange
            {
                Min = vidEncConfOpt.QualityRange.Min,
                Max = vidEncConfOpt.QualityRange.Max
            };
            List<EncodingOptions> options = new List<EncodingOptions>();
            // Each Fill helper returns null when its Media slot is null, so absent codecs drop out
            // when the list is built below.
            EncodingOptions jpegOptions = vidEncConfOpt.JPEG.FillJpegOptions(qualityRange);
            EncodingOptions h264Options = vidEncConfOpt.H264.FillH264Options(qualityRange);
            EncodingOptions mp4Options = vidEncConfOpt.MPEG4.FillMp4Options(qualityRange);
            //Set Extended BitrateRanges
            if(vidEncConfOpt.Extension != null)
            {
                // Bitrate ranges come from the separate extension block and are written into the
                // objects the Fill calls returned. A codec's extension slot must therefore come
                // with a filled main slot and a non-null BitrateRange, since both are
                // dereferenced.
                if(vidEncConfOpt.Extension.H264 != null)
                {
                    h264Options.BitrateRange = new JALNOBEX.Common.Types.IntRange()
                    {
                        Min = vidEncConfOpt.Extension.H264.BitrateRange.Min,
                        Max = vidEncConfOpt.Extension.H264.BitrateRange.Max
                    };
                }
                if (vidEncConfOpt.Extension.JPEG != null)
                {
                    jpegOptions.BitrateRange = new JALNOBEX.Common.Types.IntRange()
                    {
                        Min = vidEncConfOpt.Extension.JPEG.BitrateRange.Min,
                        Max = vidEncConfOpt.Extension.JPEG.BitrateRange.Max
                    };
                }
                if (vidEncConfOpt.Extension.MPEG4 != null)
                {
                    mp4Options.BitrateRange = new JALNOBEX.Common.Types.IntRange()
                    {
                        Min = vidEncConfOpt.Extension.MPEG4.BitrateRange.Min,
                        Max = vidEncConfOpt.Extension.MPEG4.BitrateRange.Max
                    };
                }
            }
            
            // Entries are added in the fixed order JPEG, H264, MPEG4, and only for codecs that
            // were present.
            if (jpegOptions != null)
            {
                options.Add(jpegOptions);
            }
            if (h264Options != null)
            {
                options.Add(h264Options);
            }
            if (mp4Options != null)
            {
                options.Add(mp4Options);
            }

            return new VideoEncoderConfigurationOptions
            {
                Options = options.ToArray()
            };
        }

        /// <summary>
        /// Parses the current onvif type to a common video encoding options object.
        /// Regards only Stream Types
        /// </summary>
        /// <param name="vidEncConfOpts">media2 encoding options</param>
        /// <returns>a valid common type or null if invalid</returns>
        public static VideoEncoderConfigurationOptions ToCommonType(this JALNOBEX.Onvif.Contract.Types.VideoEncoder2ConfigurationOptions[] vidEncConfOpts)
        {
            // A null array gives null. An empty array gives a result with an empty Options array.
            if(vidEncConfOpts == null)
            {
                return null;
            }

            List<EncodingOptions> options = new List<EncodingOptions>();
            foreach(JALNOBEX.Onvif.Contract.Types.VideoEncoder2ConfigurationOptions option in vidEncConfOpts)
            {
                // FillOptions copies the encoding, ranges, frame rates and resolutions. Profiles
                // are handled here because they arrive as strings.
                EncodingOptions enOptions = FillOptions(option, new EncodingOptions());
                List<EncodingProfiles> videoProfiles = new List<EncodingProfiles>();
                if (option.ProfilesSupported != null)
                {
                    foreach (string p in option.ProfilesSupported)
                    {
                        // Null or empty profile names are skipped instead of being converted.
                        if(string.IsNullOrEmpty(p))
                        {
                            continue;
                        }
                        // The Media2 helper turns the name into an integer, which is then cast to
                        // the common enum. The common enum's numeric values must therefore match
                        // that helper's output.
                        videoProfiles.Add((EncodingProfiles)JALNOBEX.Onvif.Contract.Media2.EncodingProfiles.ToCommon(p));
                    }
                }
                // If no usable profile name came in, H264 and H265 entries fall back to Main. Any
                // other encoding keeps no profile.
                if (videoProfiles.Count == 0)
                {
                    if (enOptions.Encoding == VideoEncodingType.H264 || enOptions.Encoding == VideoEncodingType.H265)
                    {
                        videoProfiles.Add(EncodingProfiles.Main);
                    }
                }

                // An empty list becomes null, not an empty array. For example, a JPEG entry
                // without names gets null, while an H264 entry without names gets [Main].
                enOptions.Profiles = videoProfiles.Count == 0 ? null : videoProfiles.ToArray();
                options.Add(enOptions);
            }

            return new VideoEncoderConfigurationOptions
            {
                Options = options.ToArray()
            };
        }

        /// <summary>
        /// Fills only the encoding part
        /// </summary>
        private static EncodingOptions FillJpegOptions(this JpegOptions jpgOptions, JALNOBEX.Common.Types.FloatRange qualityRange)
        {
            // Returns null for a null source, which ToCommonType relies on to drop a missing JPEG
            // slot. Bitrate is added later by the caller. The JPEG encoding interval is not read
            // back.
            if (jpgOptions != null)
            {
                List<Common.Types.VideoResolution> reses = new List<Common.Types.VideoResolution>();
                //Resolutions
                if (jpgOptions.ResolutionsAvailable != null)
                {
                    foreach (JALNOBEX.Onvif.Contract.Types.VideoResolution res in jpgOptions.ResolutionsAvailable)
                    {
                        Common.Types.VideoResolution r = new Common.Types.VideoResolution
                        {
                            Width = res.Width,
                            Height = res.Height
                        };
                        reses.Add(r);
                    }
                }

                // Frame rates expand the Media range into every whole rate, highest first, so Min
                // 1 and Max 5 give [5, 4, 3, 2, 1]. If Max is below Min, the count is clamped to
                // zero, so the array is empty instead of Enumerable.Range throwing.
                EncodingOptions ret = new EncodingOptions
                {
                    Encoding = VideoEncodingType.JPEG,
                    QualityRange = qualityRange,
                    FrameRates = jpgOptions.FrameRateRange == null ? null : Enumerable.Range(jpgOptions.FrameRateRange.Min, System.Math.Max(0, jpgOptions.FrameRateRange.Max - jpgOptions.FrameRateRange.Min + 1)).Select(i => (float)i).Reverse().ToArray(),
                    ResolutionsAvailable = reses.ToArray()
                };
                return ret; // encoding options filled
            }

            //else
            return null;
        }

        /// <summary>
        /// Fills only the encoding part
        /// </summary>
        private static EncodingOptions FillMp4Options(this JALNOBEX.Onvif.Contract.Types.Mpeg4Options mp4Options, JALNOBEX.Common.Types.FloatRange qualityRange)
        {
            // Returns null for a null source, so ToCommonType drops a missing MPEG-4 slot.
            if (mp4Options != null)
            {
                List<Common.Types.VideoResolution> reses = new List<Common.Types.VideoResolution>();
                if (mp4Options.ResolutionsAvailable != null)
                {
                    foreach (JALNOBEX.Onvif.Contract.Types.VideoResolution res in mp4Options.ResolutionsAvailable)
                    {
                        Common.Types.VideoResolution r = new Common.Types.VideoResolution
                        {
                            Width = res.Width,
                            Height = res.Height
                        };
                        reses.Add(r);
                    }
                }

                List<EncodingProfiles> profiles = new List<EncodingProfiles>();
                if (mp4Options.Mpeg4ProfilesSupported != null)
                {
                    // Only SP and ASP have common counterparts. Any other profile is skipped, so
                    // the array may be empty but is never null.
                    foreach (Mpeg4Profile p in mp4Options.Mpeg4ProfilesSupported)
                    {
                        switch (p)
                        {
                            case Mpeg4Profile.SP:
                                profiles.Add(EncodingProfiles.Simple);
                                break;
                            case Mpeg4Profile.ASP:
                                profiles.Add(EncodingProfiles.AdvancedSimple);
                                break;
                            default:
                                continue;
                        }
                    }
                }
                // Frame rates are expanded as in the JPEG helper. QualityRange is the instance
                // shared across codecs by ToCommonType.
                EncodingOptions ret = new EncodingOptions
                {
                    Encoding = VideoEncodingType.MPEG4,
                    FrameRates = mp4Options.FrameRateRange == null ? null : Enumerable.Range(mp4Options.FrameRateRange.Min, System.Math.Max(0, mp4Options.FrameRateRange.Max - mp4Options.FrameRateRange.Min + 1)).Select(i => (float)i).Reverse().ToArray(),
                    ResolutionsAvailable = reses.ToArray(),
                    GovLengthRange = mp4Options.GovLengthRange == null ? null : new JALNOBEX.Common.Types.IntRange
                    {
                        Min = mp4Options.GovLengthRange.Min,
                        Max = mp4Options.GovLengthRange.Max
                    },
                    Profiles = profiles.ToArray(),
                    QualityRange = qualityRange
                };
                return ret; // encoding options filled
            }

            //else
            return null;
        }

        /// <summary>
        /// Fills only the encoding part
        /// </summary>
        private static EncodingOptions FillH264Options(this H264Options h264Options, JALNOBEX.Common.Types.FloatRange qualityRange)
        {
            // Returns null for a null source, so ToCommonType drops a missing H264 slot.
            if (h264Options != null)
            {
                List<Common.Types.VideoResolution> reses = new List<Common.Types.VideoResolution>();
                if (h264Options.ResolutionsAvailable != null)
                {
                    foreach (JALNOBEX.Onvif.Contract.Types.VideoResolution res in h264Options.ResolutionsAvailable)
                    {
                        Common.Types.VideoResolution r = new Common.Types.VideoResolution
                        {
                            Width = res.Width,
                            Height = res.Height
                        };
                        reses.Add(r);
                    }
                }

                List<EncodingProfiles> profiles = new List<EncodingProfiles>();
                if (h264Options.H264ProfilesSupported != null)
                {
                    foreach (JALNOBEX.Onvif.Contract.Types.H264Profile p in h264Options.H264ProfilesSupported)
                    {
                        // The four H264 profiles map to the common values of the same name.
                        // Anything else is skipped.
                        switch (p)
                        {
                            case JALNOBEX.Onvif.Contract.Types.H264Profile.Baseline:
                                profiles.Add(EncodingProfiles.Baseline);
                                break;
                            case JALNOBEX.Onvif.Contract.Types.H264Profile.Main:
                                profiles.Add(EncodingProfiles.Main);
                                break;
                            case JALNOBEX.Onvif.Contract.Types.H264Profile.Extended:
                                profiles.Add(EncodingProfiles.Extended);
                                break;
                            case JALNOBEX.Onvif.Contract.Types.H264Profile.High:
                                profiles.Add(EncodingProfiles.High);
                                break;
                            default:
                                continue;
                        }
                    }
                }
                // Frame rates are expanded to every whole rate, highest first, with an inverted
                // range giving an empty array. QualityRange is the instance shared by
                // ToCommonType.
                EncodingOptions ret = new EncodingOptions
                {
                    Encoding = VideoEncodingType.H264,
                    FrameRates = h264Options.FrameRateRange == null ? null : Enumerable.Range(h264Options.FrameRateRange.Min, System.Math.Max(0, h264Options.FrameRateRange.Max - h264Options.FrameRateRange.Min + 1)).Select(i => (float)i).Reverse().ToArray(),
                    ResolutionsAvailable = reses.ToArray(),
                    GovLengthRange = h264Options.GovLengthRange == null ? null : new JALNOBEX.Common.Types.IntRange
                    {
                        Min = h264Options.GovLengthRange.Min,
                        Max = h264Options.GovLengthRange.Max
                    },
                    Profiles = profiles.ToArray(),
                    QualityRange = qualityRange
                };
                return ret; // encoding options filled
            }

            //else
            return null;
        }

        /// <summary>
        /// Converts one Media2 entry into the EncodingOptions passed in and returns that instance.
        /// A null entry gives null. Profiles are left to the caller.
        /// </summary>
        private static EncodingOptions FillOptions(JALNOBEX.Onvif.Contract.Types.VideoEncoder2ConfigurationOptions options, EncodingOptions newOptions)
        {
            if(options != null)
            {
                List<JALNOBEX.Common.Types.VideoResolution> reses = new List<JALNOBEX.Common.Types.VideoResolution>();
                if (options.ResolutionsAvailable != null)
                {
                    foreach (JALNOBEX.Onvif.Contract.Types.VideoResolution2 res in options.ResolutionsAvailable)
                    {
                        JALNOBEX.Common.Types.VideoResolution r = new JALNOBEX.Common.Types.VideoResolution
                        {
                            Width = res.Width,
                            Height = res.Height
                        };
                        reses.Add(r);
                    }
                }
                // The constant bitrate value is copied whether or not the source flagged it as
                // specified.
                newOptions.ConstantBitRateSupported = options.ConstantBitRateSupported;
                // The encoding string is converted to an integer and cast to the common enum, so
                // both enums must agree on numeric values.
                newOptions.Encoding = (JALNOBEX.Common.Types.VideoEncodingType)StreamEncoding.ToCommon(options.Encoding);
                newOptions.QualityRange = options.QualityRange == null ? null : new JALNOBEX.Common.Types.FloatRange
                {
                    Min = options.QualityRange.Min,
                    Max = options.QualityRange.Max
                };
                newOptions.BitrateRange = options.BitrateRange == null ? null : new JALNOBEX.Common.Types.IntRange
                {
                    Min = options.BitrateRange.Min,
                    Max = options.BitrateRange.Max
                };
                // ToArray creates a new array, so later changes to the source list do not reach
                // this result. A null list stays null.
                newOptions.FrameRates = options.FrameRatesSupported?.ToArray();
                newOptions.ResolutionsAvailable = reses.ToArray();
                // The GOV length needs at least two elements; otherwise the field keeps whatever
                // newOptions already held. The bounds are taken over the whole array, so [60, 1]
                // and [1, 60] both give a range of 1 to 60.
                if(options.GovLengthRange?.Length >= 2)
                {
                    newOptions.GovLengthRange = new JALNOBEX.Common.Types.IntRange()
                    {
                        Max = options.GovLengthRange.Max(),
                        Min = options.GovLengthRange.Min()
                    };
                }

                return newOptions;
            }

            //else
            return null;
        }
    }
}
