/*
 * Converts camera imaging settings between the program's common model and the ONVIF contract
 * model, in both directions, through the public extension methods ToImageOnvif and
 * ToImageCommonType. Each top-level converter passes its sub-blocks (backlight, exposure, focus,
 * white balance, wide dynamic range, exposure window) to private ToOnvif or ToCommonType
 * overloads, and maps enums through small switch helpers that throw ArgumentOutOfRangeException
 * for any value they don't list. A nullable common value becomes an ONVIF value plus an
 * XxxSpecified flag, with 0 as filler when null; the reverse turns an unset flag back into null.
 * ONVIF settings stored in nested Extension objects are reached through Verify helpers, which
 * create the chain of extension levels only when something needs to be stored in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.Onvif.Contract.Types;
using AutoFocusMode = JALNOBEX.Common.Types.AutoFocusMode;
using BacklightCompensation = JALNOBEX.Common.Types.BacklightCompensation;
using BacklightCompensationMode = JALNOBEX.Common.Types.BacklightCompensationMode;
using Defogging = JALNOBEX.Common.Types.Defogging;
using Exposure = JALNOBEX.Common.Types.Exposure;
using ExposureMode = JALNOBEX.Common.Types.ExposureMode;
using ExposurePriority = JALNOBEX.Common.Types.ExposurePriority;
using FocusConfiguration = JALNOBEX.Common.Types.FocusConfiguration;
using ImageStabilization = JALNOBEX.Common.Types.ImageStabilization;
using ImageStabilizationMode = JALNOBEX.Common.Types.Options.ImageStabilizationMode;
using ImagingSettings = JALNOBEX.Common.Types.ImagingSettings;
using IrCutFilterAutoAdjustment = JALNOBEX.Common.Types.IrCutFilterAutoAdjustment;
using NoiseReduction = JALNOBEX.Common.Types.NoiseReduction;
using ToneCompensation = JALNOBEX.Common.Types.ToneCompensation;
using WhiteBalance = JALNOBEX.Common.Types.WhiteBalance;
using WhiteBalanceMode = JALNOBEX.Common.Types.WhiteBalanceMode;
using WideDynamicMode = JALNOBEX.Common.Types.WideDynamicMode;
using WideDynamicRange = JALNOBEX.Common.Types.WideDynamicRange;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    /// <summary>
    /// Holds no fields; every conversion reads only its argument and the new object it builds.
    /// </summary>
    public static class ImagingSettingsExtension2
    {
        /// <summary>
        /// Returns the first extension level of the ONVIF settings, creating and attaching an empty
        /// one when it is null. Repeated calls return the same object and never overwrite what an
        /// earlier call stored there.
        /// </summary>
        private static ImagingSettingsExtension20 VerifyImagingSettingsExtension20(ImagingSettings20 imgSetiings)
        {
            if (imgSetiings.Extension == null)
            {
                imgSetiings.Extension = new ImagingSettingsExtension20();
            }
            return imgSetiings.Extension;
        }
        /// <summary>
        /// Goes one level deeper: it ensures the first level through
        /// VerifyImagingSettingsExtension20, then creates that level's nested second level if it is
        /// missing. Infrared cut filter auto-adjustment entries are stored at this second level.
        /// </summary>
        private static ImagingSettingsExtension202 VerifyImagingSettingsExtension202(ImagingSettings20 imgSetiings)
        {
            var extElem = VerifyImagingSettingsExtension20(imgSetiings);
            if (extElem.Extension == null)
            {
                extElem.Extension = new ImagingSettingsExtension202();
            }
            return extElem.Extension;
        }

        /// <summary>
        /// Ensures all three nested levels exist and returns the innermost one, which holds
        /// defogging, noise reduction and tone compensation. Each existing level is reused, so
        /// ToImageOnvif can call the Verify helpers in any order for different blocks and every
        /// block lands in one shared chain.
        /// </summary>
        private static ImagingSettingsExtension203 VerifyImagingSettingsExtension203(ImagingSettings20 imgSetiings)
        {
            var extElem = VerifyImagingSettingsExtension202(imgSetiings);
            if (extElem.Extension == null)
            {
                extElem.Extension = new ImagingSettingsExtension203();
            }
            return extElem.Extension;
        }





        
        /// <summary>
        /// Преобразовывает настройки видеоизображения из универсального формата в ONVIF формат.
        /// </summary>
        public static ImagingSettings20 ToImageOnvif(this ImagingSettings settings)
        {
            // A null input gives null rather than an empty ONVIF object.
            if (settings != null)
            {
                // Each nested converter returns null for a null common block, so missing blocks
                // stay null in the ONVIF object. The IR cut filter is marked specified only when
                // DayNight and its mode are both present. OFF is filler that is replaced below
                // whenever the flag is true.
                var rez = new ImagingSettings20
                {
                    BacklightCompensation = settings.BacklightCompensation.ToOnvif(),
                    Exposure = settings.Exposure.ToOnvif(),
                    Focus = settings.Focus.ToOnvif(),
                    WideDynamicRange = settings.WideDynamicRange.ToOnvif(),
                    WhiteBalance = settings.WhiteBalance.ToOnvif(),
                    IrCutFilterSpecified = settings.DayNight?.IRCutFilterMode != null,
                    IrCutFilter = IrCutFilterMode.OFF,
                };

                if (settings.DayNight != null)
                {
                    // The mapped mode replaces the OFF filler. A mode outside ON, OFF and AUTO
                    // throws from ParsIrCutFilterModeOnvif and ends the whole conversion.
                    if (settings.DayNight.IRCutFilterMode != null)
                        rez.IrCutFilter = ParsIrCutFilterModeOnvif(settings.DayNight.IRCutFilterMode.Value);

                    // Auto-adjustment entries are copied even when no IR cut filter mode was
                    // given, because this check does not depend on the mode check above.
                    if (settings.DayNight.IRCutFilterAutoAdjustment != null)
                    {
                        // A missing boundary offset becomes 0 with BoundaryOffsetSpecified false.
                        // The response time TimeSpan is written by XmlConvert as an XML duration
                        // string, so 30 seconds becomes "PT30S".
                        var lst = new List<JALNOBEX.Onvif.Contract.Types.IrCutFilterAutoAdjustment>();

                        foreach (var e in settings.DayNight.IRCutFilterAutoAdjustment)
                        {
                            lst.Add(new JALNOBEX.Onvif.Contract.Types.IrCutFilterAutoAdjustment()
                            {
                                BoundaryOffsetSpecified = e.BoundaryOffset != null,
                                BoundaryOffset = e.BoundaryOffset ?? 0,
                                BoundaryType = e.BoundaryType,
                                ResponseTime = XmlConvert.ToString(e.ResponseTime)
                            });
                        }


                        // An empty source array adds nothing, and the extension chain is then not
                        // created for this block.
                        if (lst.Count > 0)
                        {
                            VerifyImagingSettingsExtension202(rez).IrCutFilterAutoAdjustment = lst.ToArray();
                        }
                    }
                }


                // Defogging, noise reduction and tone compensation all go into the innermost
                // extension level, so any one of them creates all three levels. Defogging writes a
                // null level as 0 with LevelSpecified false, and its mode is copied without
                // mapping.
                if (settings.Defogging != null)
                {
                    var extElem  = VerifyImagingSettingsExtension203(rez);
                    extElem.Defogging = new JALNOBEX.Onvif.Contract.Types.Defogging()
                                     {
                                         LevelSpecified = settings.Defogging.Level != null,
                                         Level = settings.Defogging.Level ?? 0,
                                         Mode = settings.Defogging.Mode
                                     };
                }


                // The noise reduction level is copied directly with no specified flag, so it is
                // present whenever the block exists.
                if (settings.NoiseReduction != null)
                {
                    var extElem = VerifyImagingSettingsExtension203(rez);
                    extElem.NoiseReduction = new JALNOBEX.Onvif.Contract.Types.NoiseReduction()
                    {
                        Level = settings.NoiseReduction.Level,
                    };
                }


                // Tone compensation uses the same level pattern as defogging: for example, a level
                // of 0.5 gives Level 0.5 with LevelSpecified true, and null gives 0 with the flag
                // false.
                if (settings.ToneCompensation != null)
                {
                    var extElem = VerifyImagingSettingsExtension203(rez);
                    extElem.ToneCompensation = new JALNOBEX.Onvif.Contract.Types.ToneCompensation()
                                               {
                                                   LevelSpecified = settings.ToneCompensation.Level != null,
                                                   Level = settings.ToneCompensation.Level ?? 0,
                                                   Mode = settings.ToneCompensation.Mode
                                               };
                }

                // Image stabilization belongs to the first extension level, so it creates only
                // that level. Its mode goes through the private enum mapper, which throws for any
                // value outside OFF, ON, AUTO and Extended.
                if (settings.ImageStabilization != null)
                {
                    var extElem = VerifyImagingSettingsExtension20(rez);
                    extElem.ImageStabilization = new JALNOBEX.Onvif.Contract.Types.ImageStabilization()
                                                 {
                                                     LevelSpecified = settings.ImageStabilization.Level != null,
                                                     Level = settings.ImageStabilization.Level ?? 0,
                                                     Mode = settings.ImageStabilization.Mode.ToOnvif()
                                                 };
                }



                // Each visual value is written as value-or-0 plus a flag that says whether it was
                // set. For example, Brightness 50 with Contrast null gives Brightness 50 specified
                // and Contrast 0 not specified.
                if (settings.VisualSettings != null)
                {
                    rez.Brightness = settings.VisualSettings.Brightness ?? 0;
                    rez.BrightnessSpecified = settings.VisualSettings.Brightness != null;

                    rez.ColorSaturation = settings.VisualSettings.ColorSaturation ?? 0;
                    rez.ColorSaturationSpecified = settings.VisualSettings.ColorSaturation != null;

                    rez.Contrast = settings.VisualSettings.Contrast ?? 0;
                    rez.ContrastSpecified = settings.VisualSettings.Contrast != null;

                    rez.Sharpness = settings.VisualSettings.Sharpness ?? 0;
                    rez.SharpnessSpecified = settings.VisualSettings.Sharpness != null;
                }


                return rez;

            }

            return null;
        }

        /// <summary>
        /// Maps the common image stabilization mode to the ONVIF mode name for name, with Extended
        /// becoming EXTENDED. Any other value, such as one cast from an integer, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static JALNOBEX.Onvif.Contract.Types.ImageStabilizationMode ToOnvif(this ImageStabilizationMode mode)
        {
            switch (mode)
            {
                case ImageStabilizationMode.OFF:
                    return JALNOBEX.Onvif.Contract.Types.ImageStabilizationMode.OFF;
                case ImageStabilizationMode.ON:
                    return JALNOBEX.Onvif.Contract.Types.ImageStabilizationMode.ON;
                case ImageStabilizationMode.AUTO:
                    return JALNOBEX.Onvif.Contract.Types.ImageStabilizationMode.AUTO;

                case ImageStabilizationMode.Extended:
                    return JALNOBEX.Onvif.Contract.Types.ImageStabilizationMode.EXTENDED;
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }

        }

        /// <summary>
        /// The inverse of the mapping above, used by ToImageCommonType. An unknown ONVIF value
        /// throws instead of falling back to a default.
        /// </summary>
        private static ImageStabilizationMode ToCommon(this JALNOBEX.Onvif.Contract.Types.ImageStabilizationMode mode)
        {
            switch (mode)
            {
                case JALNOBEX.Onvif.Contract.Types.ImageStabilizationMode.OFF:
                    return ImageStabilizationMode.OFF;
                case JALNOBEX.Onvif.Contract.Types.ImageStabilizationMode.ON:
                    return ImageStabilizationMode.ON;


                case JALNOBEX.Onvif.Contract.Types.ImageStabilizationMode.AUTO:

                    return ImageStabilizationMode.AUTO;

                case JALNOBEX.Onvif.Contract.Types.ImageStabilizationMode.EXTENDED:
                    return ImageStabilizationMode.Extended;
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }

        }

        /// <summary>
        /// Парсинг режима ИК фильтра.
        /// </summary>
        private static IrCutFilterMode ParsIrCutFilterModeOnvif(InfraredCutFilterMode irCutFilterMode)
        {
            // Only ON, OFF and AUTO are accepted, and each keeps its name across the two enums.
            switch (irCutFilterMode)
            {
                case InfraredCutFilterMode.ON: return IrCutFilterMode.ON;
                case InfraredCutFilterMode.OFF: return IrCutFilterMode.OFF;
                case InfraredCutFilterMode.AUTO: return IrCutFilterMode.AUTO;
                default:
                    throw new ArgumentOutOfRangeException("irCutFilterMode");
            }
            
        }
        /// <summary>
        /// Парсинг режима ИК фильтра.
        /// </summary>
        private static InfraredCutFilterMode ParsInfraredCutFilterModeCommon(IrCutFilterMode irCutFilter)
        {
            // The reverse IR cut filter mapping, used by ToImageCommonType. It accepts the same
            // three modes and throws for anything else.
            switch (irCutFilter)
            {
                case IrCutFilterMode.ON: return InfraredCutFilterMode.ON;
                case IrCutFilterMode.OFF: return InfraredCutFilterMode.OFF;
                case IrCutFilterMode.AUTO: return InfraredCutFilterMode.AUTO;
                default:
                    throw new ArgumentOutOfRangeException("irCutFilter");
            }
        }


        /// <summary>
        /// Преобразовывает настройки видеоизображения из формата ONVIF в универсальный формат.
        /// </summary>
        public static ImagingSettings ToImageCommonType(this ImagingSettings20 imgSettings)
        {
            // A null input gives null, matching ToImageOnvif.
            if (imgSettings == null) return null;

            // The five core blocks are converted by the private ToCommonType overloads, and each
            // returns null for a missing ONVIF block.
            var rez = new ImagingSettings
                      {
                          BacklightCompensation = imgSettings.BacklightCompensation.ToCommonType(),
                          Exposure = imgSettings.Exposure.ToCommonType(),
                          Focus = imgSettings.Focus.ToCommonType(),
                          WhiteBalance = imgSettings.WhiteBalance.ToCommonType(),
                          WideDynamicRange = imgSettings.WideDynamicRange.ToCommonType()
                      };

            // DayNight is created only when the ONVIF IR cut filter flag is set. Otherwise the
            // IrCutFilter field is ignored, whatever value it holds.
            if (imgSettings.IrCutFilterSpecified)
            {

                rez.DayNight = new DayNight()
                                {
                                    IRCutFilterMode = ParsInfraredCutFilterModeCommon(imgSettings.IrCutFilter),
                                };
            }


            if (imgSettings.Extension != null)
            {
                // Image stabilization is read from the first extension level. An unset level
                // becomes null, and an unknown mode throws from ToCommon.
                if (imgSettings.Extension.ImageStabilization != null)
                {
                    rez.ImageStabilization = new ImageStabilization()
                                             {
                                                 Level = imgSettings.Extension.ImageStabilization.LevelSpecified
                                                             ? (float?) imgSettings.Extension.ImageStabilization.Level
                                                             : null,
                                                 Mode = imgSettings.Extension.ImageStabilization.Mode.ToCommon()
                                             };
                }

                // Auto-adjustment entries live on the second level, so that level is null-checked
                // before it is read. An empty array is treated like a missing one and leaves
                // DayNight as it is.
                if (imgSettings.Extension.Extension != null && imgSettings.Extension.Extension.IrCutFilterAutoAdjustment != null && imgSettings.Extension.Extension.IrCutFilterAutoAdjustment.Length > 0)
                {
                    var lst = new List<IrCutFilterAutoAdjustment>();

                    foreach (var e in imgSettings.Extension.Extension.IrCutFilterAutoAdjustment)
                    {
                        // Each response time string is parsed with XmlConvert.ToTimeSpan, so
                        // "PT30S" gives 30 seconds and a string that isn't an XML duration throws
                        // FormatException.
                        lst.Add(new IrCutFilterAutoAdjustment()
                                {
                                    BoundaryOffset = e.BoundaryOffsetSpecified
                                                         ? (float?) e.BoundaryOffset
                                                         : null,
                                    BoundaryType = e.BoundaryType,
                                    ResponseTime = XmlConvert.ToTimeSpan(e.ResponseTime)
                                });
                    }


                    if (lst.Count > 0)
                    {
                        // DayNight may not exist yet when the IR cut filter mode was not flagged.
                        // In that case it is created here with only the auto-adjustment entries
                        // filled in and IRCutFilterMode left unset.
                        if (rez.DayNight == null)
                            rez.DayNight = new DayNight();

                        rez.DayNight.IRCutFilterAutoAdjustment = lst.ToArray();
                    }
                }

                // Defogging, noise reduction and tone compensation sit on the third level, and
                // both the second and third levels must exist before any of them is read.
                if (imgSettings.Extension.Extension != null && imgSettings.Extension.Extension.Extension != null)
                {
                    if (imgSettings.Extension.Extension.Extension.Defogging != null)
                    {
                        // Defogging and tone compensation below turn an unflagged level into null
                        // and copy the mode without mapping.
                        rez.Defogging = new Defogging()
                                             {
                                                 Level = imgSettings.Extension.Extension.Extension.Defogging.LevelSpecified ? (float?)imgSettings.Extension.Extension.Extension.Defogging.Level:null,
                                                 Mode = imgSettings.Extension.Extension.Extension.Defogging.Mode
                                             };
                    }

                
                    // The noise reduction level is copied as is, because the ONVIF side has no
                    // specified flag for it.
                    if (imgSettings.Extension.Extension.Extension.NoiseReduction != null)
                    {
                        rez.NoiseReduction = new NoiseReduction()
                        {
                            Level = imgSettings.Extension.Extension.Extension.NoiseReduction.Level
                        };
                    }

                    if (imgSettings.Extension.Extension.Extension.ToneCompensation != null)
                    {
                        rez.ToneCompensation = new ToneCompensation()
                                                   {
                                                       Level = imgSettings.Extension.Extension.Extension.ToneCompensation.LevelSpecified ? (float?)imgSettings.Extension.Extension.Extension.ToneCompensation.Level : null,
                                                       Mode = imgSettings.Extension.Extension.Extension.ToneCompensation.Mode
                                                   };
                    }
                }
            }

            // VisualSettings stays null unless at least one of the four values is flagged. Each
            // unflagged value then becomes null; for example, with only SharpnessSpecified true,
            // Sharpness is set and the other three are null.
            if (imgSettings.BrightnessSpecified || imgSettings.ColorSaturationSpecified || imgSettings.ContrastSpecified || imgSettings.SharpnessSpecified)
            {
                rez.VisualSettings = new VisualSettings();

                rez.VisualSettings.Brightness = imgSettings.BrightnessSpecified ? (float?)imgSettings.Brightness: null;
                rez.VisualSettings.ColorSaturation = imgSettings.ColorSaturationSpecified ? (float?)imgSettings.ColorSaturation : null;
                rez.VisualSettings.Contrast = imgSettings.ContrastSpecified ? (float?)imgSettings.Contrast : null;
                rez.VisualSettings.Sharpness = imgSettings.SharpnessSpecified ? (float?)imgSettings.Sharpness : null;
            }


            return rez;
        }

        /// <summary>
        /// Преобразовывает настройки компенсации фоновой засветки из формата ONVIF в универсальный формат.
        /// </summary>
        private static BacklightCompensation ToCommonType(this BacklightCompensation20 settings)
        {
            // A null block gives null. Otherwise the level becomes null when LevelSpecified is
            // false, and the mode goes through ParsBacklightCompensation, which knows only OFF and
            // ON.
            if (settings == null) return null;

            var res = new BacklightCompensation();

            res.Level = settings.LevelSpecified ? (float?)settings.Level : null;
            res.Mode = ParsBacklightCompensation(settings.Mode);

            return res;
        }

        /// <summary>
        /// Парсинг режима компенсации фоновой засветки.
        /// </summary>
        private static BacklightCompensationMode ParsBacklightCompensation(JALNOBEX.Onvif.Contract.Types.BacklightCompensationMode mode)
        {
            // Only OFF and ON are mapped. Any other ONVIF value throws and ends the enclosing
            // ToImageCommonType call.
            switch (mode)
            {
                case JALNOBEX.Onvif.Contract.Types.BacklightCompensationMode.OFF: return BacklightCompensationMode.OFF;
                case JALNOBEX.Onvif.Contract.Types.BacklightCompensationMode.ON: return BacklightCompensationMode.ON;
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }

        /// <summary>
        /// Преобразовывает настройки компенсации фоновой засветки из универсального формата в ONVIF формат.
        /// </summary>
        private static BacklightCompensation20 ToOnvif(this BacklightCompensation settings)
        {
            if (settings == null) return null;

            var res = new BacklightCompensation20();

            // A null level is sent as 0 with LevelSpecified false, so the flag, not the number,
            // records whether a level was given.
            res.Level = settings.Level ?? 0;
            res.LevelSpecified = settings.Level != null;
            res.Mode = ParsBacklightCompensationModeOnvif(settings.Mode);

            return res;
        }

        /// <summary>
        /// OFF and ON are the only backlight modes mapped in this direction as well. Any other
        /// common value throws.
        /// </summary>
        private static JALNOBEX.Onvif.Contract.Types.BacklightCompensationMode ParsBacklightCompensationModeOnvif(BacklightCompensationMode mode)
        {
            switch (mode)
            {
                case BacklightCompensationMode.OFF: return JALNOBEX.Onvif.Contract.Types.BacklightCompensationMode.OFF;
                case BacklightCompensationMode.ON: return JALNOBEX.Onvif.Contract.Types.BacklightCompensationMode.ON;
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }


        /// <summary>
        /// Преобразовывает настройки экспозиции из ONVIF формата в универсальный формат.
        /// </summary>
        private static Exposure ToCommonType(this Exposure20 exp)
        {
            if (exp == null) return null;
            // Every current, minimum and maximum value becomes null when its flag is unset. Mode
            // and Priority are converted without looking at any flag, so a value outside the two
            // known members of either enum throws. The window goes through the rectangle
            // converter, where null stays null.
            var rez = new Exposure
                      {
                          ExposureTime = exp.ExposureTimeSpecified ? (float?)exp.ExposureTime : null,
                          Gain = exp.GainSpecified ? (float?)exp.Gain : null,
                          Iris = exp.IrisSpecified ? (float?)exp.Iris : null,
                          MaxExposureTime = exp.MaxExposureTimeSpecified ? (float?)exp.MaxExposureTime : null,
                          MaxGain = exp.MaxGainSpecified ? (float?)exp.MaxGain : null,
                          MaxIris = exp.MaxIrisSpecified ? (float?)exp.MaxIris : null,
                          MinExposureTime = exp.MinExposureTimeSpecified ? (float?)exp.MinExposureTime : null,
                          MinGain = exp.MinGainSpecified ? (float?)exp.MinGain : null,
                          MinIris = exp.MinIrisSpecified ? (float?)exp.MinIris : null,
                          Mode = ParsExposureMode(exp.Mode),
                          Priority = ParsExposurePriority(exp.Priority),
                          Window = exp.Window.ToCommonType(),

                      };


            return rez;
        }

        /// <summary>
        /// Парсинг приоритета экспозиции.
        /// </summary>
        private static ExposurePriority ParsExposurePriority(JALNOBEX.Onvif.Contract.Types.ExposurePriority priority)
        {
            // LowNoise and FrameRate are the only priorities mapped. ParsExposurePriorityOnvif
            // maps them back.
            switch (priority)
            {
                case JALNOBEX.Onvif.Contract.Types.ExposurePriority.LowNoise: return ExposurePriority.LowNoise;
                case JALNOBEX.Onvif.Contract.Types.ExposurePriority.FrameRate: return ExposurePriority.FrameRate;
                default:
                    throw new ArgumentOutOfRangeException("priority");
            }
        }
        /// <summary>
        /// Парсинг режима экспозиции.
        /// </summary>
        private static ExposureMode ParsExposureMode(JALNOBEX.Onvif.Contract.Types.ExposureMode mode)
        {
            // Exposure mode is limited to AUTO and MANUAL, the same two members that
            // ParsExposureModeOnvif accepts.
            switch (mode)
            {
                case JALNOBEX.Onvif.Contract.Types.ExposureMode.AUTO: return ExposureMode.AUTO;
                case JALNOBEX.Onvif.Contract.Types.ExposureMode.MANUAL: return ExposureMode.MANUAL;
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }

        }

        /// <summary>
        /// Преобразовывает настройки экспозиции из универсального формата в ONVIF формат.
        /// </summary>
        private static Exposure20 ToOnvif(this Exposure exp)
        {
            // A null block gives null. The mode is mapped first, so a mode outside AUTO and MANUAL
            // throws before any field is written.
            if (exp == null) return null;
            var rez = new Exposure20()
                      {
                          Mode = ParsExposureModeOnvif(exp.Mode)
                      };

            // The mode decides which fields are written. MANUAL sends the current exposure time,
            // gain, iris, priority and window. AUTO, the only other mode that gets past the
            // mapping, sends just the minimum and maximum limits. The other group keeps whatever
            // values the new Exposure20 starts with.
            if (exp.Mode == ExposureMode.MANUAL)
            {
                rez.ExposureTime = exp.ExposureTime ?? 0;
                rez.ExposureTimeSpecified = exp.ExposureTime != null;

                rez.Gain = exp.Gain ?? 0;
                rez.GainSpecified = exp.Gain != null;


                rez.Iris = exp.Iris ?? 0;
                rez.IrisSpecified = exp.Iris != null;

                // LowNoise here is only filler; PrioritySpecified false records that no priority
                // was given.
                rez.Priority = exp.Priority != null
                                   ? ParsExposurePriorityOnvif(exp.Priority.Value)
                                   : JALNOBEX.Onvif.Contract.Types.ExposurePriority.LowNoise;
                rez.PrioritySpecified = exp.Priority != null;

                // The window is converted from origin and size to edge coordinates, and null stays
                // null.
                rez.Window = exp.Window.ToOnvif();
            }
            else
            {
                // Each limit follows the value-or-0-plus-flag pattern. For example, MaxGain 12
                // with MinGain null gives MaxGain 12 specified and MinGain 0 not specified.
                rez.MaxExposureTime = exp.MaxExposureTime ?? 0;
                rez.MaxExposureTimeSpecified = exp.MaxExposureTime != null;

                rez.MaxGain = exp.MaxGain ?? 0;
                rez.MaxGainSpecified = exp.MaxGain != null;

                rez.MaxIris = exp.MaxIris ?? 0;
                rez.MaxIrisSpecified = exp.MaxIris != null;

                rez.MinExposureTime = exp.MinExposureTime ?? 0;
                rez.MinExposureTimeSpecified = exp.MinExposureTime != null;

                rez.MinGain = exp.MinGain ?? 0;
                rez.MinGainSpecified = exp.MinGain != null;

                rez.MinIris = exp.MinIris ?? 0;
                rez.MinIrisSpecified = exp.MinIris != null;

            }

            return rez;
        }
        /// <summary>
        /// Парсинг приоритета экспозиции.
        /// </summary>
        private static JALNOBEX.Onvif.Contract.Types.ExposurePriority ParsExposurePriorityOnvif(ExposurePriority priority)
        {
            // This is the reverse of ParsExposurePriority, and used only when the common priority
            // is not null.
            switch (priority)
            {
                case ExposurePriority.LowNoise: return JALNOBEX.Onvif.Contract.Types.ExposurePriority.LowNoise;
                case ExposurePriority.FrameRate: return JALNOBEX.Onvif.Contract.Types.ExposurePriority.FrameRate;
                default:
                    throw new ArgumentOutOfRangeException("priority");
            }
        }
        /// <summary>
        /// Парсинг режима экспозиции.
        /// </summary>
        private static JALNOBEX.Onvif.Contract.Types.ExposureMode ParsExposureModeOnvif(ExposureMode mode)
        {
            switch (mode)
            {
                case  ExposureMode.AUTO: return JALNOBEX.Onvif.Contract.Types.ExposureMode.AUTO;
                case  ExposureMode.MANUAL: return JALNOBEX.Onvif.Contract.Types.ExposureMode.MANUAL;
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }

        }


        /// <summary>
        /// Преобразовывает настройки фокуса из ONVIF формата в универсальный формат.
        /// </summary>
        private static FocusConfiguration ToCommonType(this FocusConfiguration20 fc)
        {
            // A null block gives null. The focus mode is always converted and throws outside AUTO
            // and MANUAL. The speed and both limits become null unless flagged.
            if (fc == null) return null;
            var rez = new FocusConfiguration
                      {
                          AutoFocusMode = ParsAutoFocusModeCommon(fc.AutoFocusMode),
                          DefaultSpeed = fc.DefaultSpeedSpecified ? (float?)fc.DefaultSpeed : null,
                          FarLimit = fc.FarLimitSpecified ? (float?)fc.FarLimit : null,
                          NearLimit = fc.NearLimitSpecified ? (float?)fc.NearLimit : null,
                      };

            return rez;
        }
        /// <summary>
        /// Парсинг режима автофокуса.
        /// </summary>
        private static AutoFocusMode ParsAutoFocusModeCommon(JALNOBEX.Onvif.Contract.Types.AutoFocusMode autoFocusMode)
        {
            // Only AUTO and MANUAL are mapped, in both this method and ParsAutoFocusModeOnvif.
            switch (autoFocusMode)
            {
                case JALNOBEX.Onvif.Contract.Types.AutoFocusMode.AUTO:return AutoFocusMode.AUTO;
                case JALNOBEX.Onvif.Contract.Types.AutoFocusMode.MANUAL: return AutoFocusMode.MANUAL;
                default:
                    throw new ArgumentOutOfRangeException("autoFocusMode");
            }
        }

        /// <summary>
        /// Преобразовывает настройки фокуса в ONVIF формат.
        /// </summary>
        private static FocusConfiguration20 ToOnvif(this FocusConfiguration fc)
        {
            if (fc == null) return null;
            // The default speed and the far and near limits each follow value-or-0 plus flag. For
            // example, FarLimit 3 with NearLimit null gives FarLimit 3 specified and NearLimit 0
            // not specified.
            var rez = new FocusConfiguration20()
                      {
                          AutoFocusMode = ParsAutoFocusModeOnvif(fc.AutoFocusMode),
                          DefaultSpeed = fc.DefaultSpeed ?? 0,
                          DefaultSpeedSpecified = fc.DefaultSpeed != null,
                          FarLimit = fc.FarLimit ?? 0,
                          FarLimitSpecified = fc.FarLimit != null,
                          NearLimit = fc.NearLimit ?? 0,
                          NearLimitSpecified = fc.NearLimit != null,
                      };

            return rez;
        }
        /// <summary>
        /// Парсинг режима автофокуса.
        /// </summary>
        private static JALNOBEX.Onvif.Contract.Types.AutoFocusMode ParsAutoFocusModeOnvif(AutoFocusMode autoFocusMode)
        {
            switch (autoFocusMode)
            {
                case AutoFocusMode.AUTO: return JALNOBEX.Onvif.Contract.Types.AutoFocusMode.AUTO;
                case AutoFocusMode.MANUAL: return JALNOBEX.Onvif.Contract.Types.AutoFocusMode.MANUAL;
                default:
                    throw new ArgumentOutOfRangeException("autoFocusMode");
            }
        }

        /// <summary>
        /// Преобразовывает настройки баланса белого из ONVIF формата в универсальный формат.
        /// </summary>
        private static WhiteBalance ToCommonType(this WhiteBalance20 wb)
        {
            if (wb == null) return null;

            // The Cb and Cr gains become null when not flagged. The mode is limited to AUTO and
            // MANUAL, and anything else throws.
            var rez = new WhiteBalance
                      {
                          CbGain = wb.CbGainSpecified ? (float?)wb.CbGain : null,
                          CrGain = wb.CrGainSpecified ? (float?)wb.CrGain : null,
                          Mode = ParsWhiteBalanceModeCommon(wb.Mode)
                      };

            return rez;
        }
        /// <summary>
        /// Парсинг режима баланса белого.
        /// </summary>
        private static WhiteBalanceMode ParsWhiteBalanceModeCommon(JALNOBEX.Onvif.Contract.Types.WhiteBalanceMode mode)
        {
            switch (mode)
            {
                case JALNOBEX.Onvif.Contract.Types.WhiteBalanceMode.AUTO: return WhiteBalanceMode.AUTO;
                case JALNOBEX.Onvif.Contract.Types.WhiteBalanceMode.MANUAL: return WhiteBalanceMode.MANUAL;
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }

        /// <summary>
        /// Преобразовывает настройки баланса белого из универсального формата в ONVIF формат.
        /// </summary>
        private static WhiteBalance20 ToOnvif(this WhiteBalance wb)
        {
            if (wb == null) return null;

            // Each gain is written as value-or-0 with a flag, so a null CrGain is sent as 0 with
            // CrGainSpecified false.
            var rez = new WhiteBalance20
                      {
                          CbGain = wb.CbGain ?? 0,
                          CbGainSpecified = wb.CbGain != null,
                          CrGain = wb.CrGain ?? 0,
                          CrGainSpecified = wb.CrGain != null,
                          Mode = ParsWhiteBalanceModeOnvif(wb.Mode)
                      };

            return rez;
        }
        /// <summary>
        /// Парсинг режима баланса белого.
        /// </summary>
        private static JALNOBEX.Onvif.Contract.Types.WhiteBalanceMode ParsWhiteBalanceModeOnvif(WhiteBalanceMode mode)
        {
            switch (mode)
            {
                case WhiteBalanceMode.AUTO: return JALNOBEX.Onvif.Contract.Types.WhiteBalanceMode.AUTO;
                case WhiteBalanceMode.MANUAL: return JALNOBEX.Onvif.Contract.Types.WhiteBalanceMode.MANUAL;
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }

        /// <summary>
        /// Преобразовывает настройки динамического диапазона из ONVIF формата в универсальный формат.
        /// </summary>
        private static WideDynamicRange ToCommonType(this WideDynamicRange20 wdr)
        {
            if (wdr == null) return null;

            // The level becomes null when LevelSpecified is false. The mode maps only OFF and ON.
            var rez = new WideDynamicRange
                      {
                          Level = wdr.LevelSpecified ? (float?)wdr.Level : null,
                          Mode = ParsWideDynamicModeCommon(wdr.Mode)
                      };

            return rez;
        }
        /// <summary>
        /// Парсинг режима динамического диапазона.
        /// </summary>
        private static WideDynamicMode ParsWideDynamicModeCommon(JALNOBEX.Onvif.Contract.Types.WideDynamicMode mode)
        {
            switch (mode)
            {
                case JALNOBEX.Onvif.Contract.Types.WideDynamicMode.OFF: return WideDynamicMode.OFF;
                case JALNOBEX.Onvif.Contract.Types.WideDynamicMode.ON: return WideDynamicMode.ON;
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }
        /// <summary>
        /// Преобразовывает настройки динамического диапазона из универсального формата в ONVIF формат.
        /// </summary>
        private static WideDynamicRange20 ToOnvif(this WideDynamicRange wdr)
        {
            if (wdr == null) return null;

            // A null level is sent as 0 with LevelSpecified false. The mode is mapped through
            // ParsWideDynamicModeOnvif, which throws outside OFF and ON.
            var rez = new WideDynamicRange20
                      {
                          Level = wdr.Level ?? 0,
                          LevelSpecified = wdr.Level != null,
                          Mode = ParsWideDynamicModeOnvif(wdr.Mode)
                      };

            return rez;
        }

        /// <summary>
        /// Парсинг режима динамического диапазона.
        /// </summary>
        private static JALNOBEX.Onvif.Contract.Types.WideDynamicMode ParsWideDynamicModeOnvif(WideDynamicMode mode)
        {
            switch (mode)
            {
                case WideDynamicMode.OFF: return JALNOBEX.Onvif.Contract.Types.WideDynamicMode.OFF;
                case WideDynamicMode.ON: return JALNOBEX.Onvif.Contract.Types.WideDynamicMode.ON;
                default:
                    throw new ArgumentOutOfRangeException("mode");
            }
        }



        /// <summary>
        /// ONVIF rectangles store their edges, while FloatRectangle takes an origin and a size, so
        /// the width and height are edge differences. For example, left 0.1, top 0.2, right 0.5,
        /// bottom 0.9 gives X 0.1, Y 0.2, width 0.4, height 0.7. The differences are passed as they
        /// are, so a right edge smaller than the left edge gives a negative width.
        /// </summary>
        private static FloatRectangle ToCommonType(this JALNOBEX.Onvif.Contract.Types.Rectangle rect)
        {
            if (rect == null) return null;

            return new FloatRectangle(rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top);
        }



        /// <summary>
        /// The inverse of the conversion above: each far edge is origin plus size, so X 0.1 with
        /// width 0.4 gives right 0.5. All four edge flags are set to true because every edge always
        /// gets a value here.
        /// </summary>
        private static JALNOBEX.Onvif.Contract.Types.Rectangle ToOnvif(this FloatRectangle rect)
        {
            if (rect == null) return null;
            return new JALNOBEX.Onvif.Contract.Types.Rectangle()
                   {
                       left = rect.X,
                       top = rect.Y,
                       right = rect.X + rect.Width,
                       bottom = rect.Y + rect.Height,

                       bottomSpecified = true,
                       leftSpecified = true,
                       rightSpecified = true,
                       topSpecified = true
                   };
        }

    }
}
