/*
 * Converts video source configurations between the common model and the ONVIF contract model, in
 * both directions, and adds an array form and an equality check. Both single-object converters
 * return null for null input. They map the optional bounds and rotate parts only when those are
 * present, and hand the rotate mode to the two enum mappers, which throw on any unmapped value.
 * The array converter calls the single converter once per element.
 */
using System;
using System.Collections.Generic;
using JALNOBEX.Common.Types;
using JALNOBEX.Onvif.Contract.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class VideoSourceConfigurationExtension
    {
        /// <summary>
        /// When setIdAsToken is true, the ONVIF token and source token come from Id and SourceId
        /// rendered with ToString; otherwise the stored Token and SourceToken are passed through.
        /// UseCount is always set to 1 in the result.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.VideoSourceConfiguration ToOnvif(this JALNOBEX.Common.Types.VideoSourceConfiguration conf, bool setIdAsToken)
        {
            if (conf != null)
            {
                // Bounds starts as an all-zero rectangle so the output carries one even when the
                // input has none; the block below replaces it when input bounds exist.
                var onvifConfig = new JALNOBEX.Onvif.Contract.Types.VideoSourceConfiguration()
                {
                        Name = conf.Name,
                        token = setIdAsToken ? conf.Id.ToString() : conf.Token,
                        SourceToken = setIdAsToken ? conf.SourceId.ToString() : conf.SourceToken,
                        UseCount = 1,
                        Bounds = new JALNOBEX.Onvif.Contract.Types.IntRectangle() { height = 0, width = 0, x = 0, y = 0 }
                };
                
                if (conf.Bounds != null)
                {
                    onvifConfig.Bounds = new JALNOBEX.Onvif.Contract.Types.IntRectangle()
                    {
                        x = conf.Bounds.X,
                        y = conf.Bounds.Y,
                        width = conf.Bounds.Width,
                        height = conf.Bounds.Height
                    };
                }

                // Rotate travels inside the ONVIF Extension object, so Extension stays unset when
                // the input has no rotate; a FormatException from the mode mapper is not caught
                // here and leaves this method.
                if (conf.Rotate != null)
                {
                    onvifConfig.Extension = new JALNOBEX.Onvif.Contract.Types.VideoSourceConfigurationExtension()
                    {
                        Rotate = new JALNOBEX.Onvif.Contract.Types.Rotate()
                        {
                            Degree = conf.Rotate.Degree,
                            Mode = RotateModeToOnvif(conf.Rotate.Mode)
                        }
                    };
                }

                return onvifConfig;
            }
            return null;
        }

        /// <summary>
        /// Maps OFF, ON and AUTO one to one; any other value, such as an integer cast into the
        /// enum, ends in a FormatException rather than a default.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.RotateMode RotateModeToOnvif(JALNOBEX.Common.Types.RotateMode mode)
        {
            switch (mode)
            {
                case JALNOBEX.Common.Types.RotateMode.OFF:
                    return JALNOBEX.Onvif.Contract.Types.RotateMode.OFF;
                case JALNOBEX.Common.Types.RotateMode.ON:
                    return JALNOBEX.Onvif.Contract.Types.RotateMode.ON;
                case JALNOBEX.Common.Types.RotateMode.AUTO:
                    return JALNOBEX.Onvif.Contract.Types.RotateMode.AUTO;
                default:
                    throw new FormatException("Error parsing RotateMode to onfiv type, mode:" + mode);
            }
        }

        /// <summary>
        /// Mirror of RotateModeToOnvif with the same three cases and the same throw for anything
        /// else.
        /// </summary>
        public static JALNOBEX.Common.Types.RotateMode RotateModeToCommon(JALNOBEX.Onvif.Contract.Types.RotateMode mode)
        {
            switch (mode)
            {
                case JALNOBEX.Onvif.Contract.Types.RotateMode.OFF:
                    return JALNOBEX.Common.Types.RotateMode.OFF;
                case JALNOBEX.Onvif.Contract.Types.RotateMode.ON:
                    return JALNOBEX.Common.Types.RotateMode.ON;
                case JALNOBEX.Onvif.Contract.Types.RotateMode.AUTO:
                    return JALNOBEX.Common.Types.RotateMode.AUTO;
                default:
                    throw new FormatException("Error parsing RotateMode to common type, mode:" + mode);
            }
        }

        /// <summary>
        /// The reverse conversion copies token and source token verbatim and sets no Id or
        /// SourceId. Bounds are built from x, y, width and height in that order. Rotate is read
        /// only when both Extension and its Rotate are present.
        /// </summary>
        public static JALNOBEX.Common.Types.VideoSourceConfiguration ToCommonType(this JALNOBEX.Onvif.Contract.Types.VideoSourceConfiguration onvifConfig)
        {
            if (onvifConfig != null)
            {
                var conf = new JALNOBEX.Common.Types.VideoSourceConfiguration()
                {
                    Name = onvifConfig.Name,
                    Token = onvifConfig.token,
                    SourceToken = onvifConfig.SourceToken
                };

                if (onvifConfig.Bounds != null)
                {
                    conf.Bounds = new JALNOBEX.Common.Types.IntRectangle(onvifConfig.Bounds.x, onvifConfig.Bounds.y, onvifConfig.Bounds.width, onvifConfig.Bounds.height);
                }

                if (onvifConfig.Extension != null && onvifConfig.Extension.Rotate != null)
                {
                    conf.Rotate = new JALNOBEX.Common.Types.Rotate()
                    {
                        Degree = onvifConfig.Extension.Rotate.Degree,
                        Mode = RotateModeToCommon(onvifConfig.Extension.Rotate.Mode)
                    };
                }

                return conf;
            }
            return null;
        }

        /// <summary>
        /// A null input gives an empty array, not null. A null element gives a null entry at the
        /// same index, because the single-item converter returns null for it. For example, [a,
        /// null] becomes [converted a, null], so the output length matches the input length.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.VideoSourceConfiguration[] ToOnvif(this JALNOBEX.Common.Types.VideoSourceConfiguration[] srcs, bool setIdAsToken)
        {
            List<JALNOBEX.Onvif.Contract.Types.VideoSourceConfiguration> configs = new List<JALNOBEX.Onvif.Contract.Types.VideoSourceConfiguration>();
            if (srcs != null) { 
                foreach (JALNOBEX.Common.Types.VideoSourceConfiguration conf in srcs)
                {
                    configs.Add(conf.ToOnvif(setIdAsToken));
                }
            }
            return configs.ToArray();
        }

        /// <summary>
        /// Two nulls count as equal and exactly one null as unequal. Otherwise equality rests only
        /// on SourceToken, so configurations that differ in name, bounds or rotate still compare
        /// equal.
        /// </summary>
        public static bool IsEqual(this JALNOBEX.Common.Types.VideoSourceConfiguration conf1, JALNOBEX.Common.Types.VideoSourceConfiguration conf2)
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

            if (conf1.SourceToken != conf2.SourceToken)
            {
                return false;
            }

            return true;
        }
    }


}
