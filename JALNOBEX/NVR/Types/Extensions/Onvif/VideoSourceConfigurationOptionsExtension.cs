/*
 * Converts video source configuration options, meaning the allowed bounds ranges and rotate
 * choices, between the common model and the ONVIF contract model. The outer converters copy the
 * token list and the four bound ranges themselves. They hand rotate options to the per-direction
 * RotateOptions converters, which map each mode through the enum mappers in
 * VideoSourceConfigurationExtension. Every converter returns null for null input, and an unmapped
 * rotate mode throws FormatException up through the whole chain.
 */
using System.Linq;
using JALNOBEX.Common.Types;
using JALNOBEX.Onvif.Contract.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class VideoSourceConfigurationOptionsExtension
    {
        /// <summary>
        /// Each of the X, Y, width and height ranges is copied on its own, so a missing range stays
        /// null in the output while the others are still filled. The rotate options go into the
        /// ONVIF Extension wrapper, which is created only when rotate options exist.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.VideoSourceConfigurationOptions ToOnvif(this JALNOBEX.Common.Types.VideoSourceConfigurationOptions options)
        {
            if(options == null) 
            { 
                return null; 
            }

            var opt = new JALNOBEX.Onvif.Contract.Types.VideoSourceConfigurationOptions()
            {
                VideoSourceTokensAvailable = options.VideoSourceTokensAvailable
            };

            if(options.BoundsRange != null)
            {
                opt.BoundsRange = new JALNOBEX.Onvif.Contract.Types.IntRectangleRange()
                {
                    XRange = options.BoundsRange.XRange == null ? null : new JALNOBEX.Onvif.Contract.Types.IntRange()
                    {
                        Min = options.BoundsRange.XRange.Min,
                        Max = options.BoundsRange.XRange.Max
                    },
                    YRange = options.BoundsRange.YRange == null ? null : new JALNOBEX.Onvif.Contract.Types.IntRange()
                    {
                        Min = options.BoundsRange.YRange.Min,
                        Max = options.BoundsRange.YRange.Max
                    },
                    WidthRange = options.BoundsRange.WidthRange == null ? null : new JALNOBEX.Onvif.Contract.Types.IntRange()
                    {
                        Min = options.BoundsRange.WidthRange.Min,
                        Max = options.BoundsRange.WidthRange.Max
                    },
                    HeightRange = options.BoundsRange.HeightRange == null ? null : new JALNOBEX.Onvif.Contract.Types.IntRange()
                    {
                        Min = options.BoundsRange.HeightRange.Min,
                        Max = options.BoundsRange.HeightRange.Max
                    }
                };
            }

            if(options.Rotate != null)
            {
                opt.Extension = new JALNOBEX.Onvif.Contract.Types.VideoSourceConfigurationOptionsExtension()
                {
                    Rotate = options.Rotate.ToOnvif()
                };
            }

            return opt;
        }

        /// <summary>
        /// The Modes array is translated element by element into a new array of the same length and
        /// order; for example, [OFF, AUTO] becomes [OFF, AUTO]. A null Modes leaves Mode unset,
        /// while DegreeList is still carried over.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.RotateOptions ToOnvif(this JALNOBEX.Common.Types.RotateOptions options)
        {
            if (options == null) 
            { 
                return null; 
            }

            var rotateOptions = new JALNOBEX.Onvif.Contract.Types.RotateOptions()
            {
                DegreeList = options.DegreeList
            };
            if(options.Modes == null) 
            { 
                return rotateOptions; 
            }

            rotateOptions.Mode = new JALNOBEX.Onvif.Contract.Types.RotateMode[options.Modes.Length];

            // If any element fails to map, RotateModeToOnvif throws and no partially filled
            // options object is returned.
            for (int i = 0; i < options.Modes.Length; i++)
            {
                rotateOptions.Mode[i] = VideoSourceConfigurationExtension.RotateModeToOnvif(options.Modes[i]);
            }

            return rotateOptions;
        }

        /// <summary>
        /// When the ONVIF BoundsRange is null, the method returns right after copying the token
        /// list. Otherwise it creates a common range object and fills each sub-range only if the
        /// matching ONVIF sub-range is present.
        /// </summary>
        public static JALNOBEX.Common.Types.VideoSourceConfigurationOptions ToCommonType(this JALNOBEX.Onvif.Contract.Types.VideoSourceConfigurationOptions options)
        {
            if(options != null)
            {
                var opt = new JALNOBEX.Common.Types.VideoSourceConfigurationOptions()
                {
                    VideoSourceTokensAvailable = options.VideoSourceTokensAvailable
                };
                if (options.BoundsRange == null) 
                {
                    return opt; 
                }

                // The range object is created even if all four ONVIF sub-ranges are null; in that
                // case none of its sub-ranges is assigned.
                opt.BoundsRange = new JALNOBEX.Common.Types.IntRectangleRange();
                if(options.BoundsRange.XRange != null)
                {
                    opt.BoundsRange.XRange = new JALNOBEX.Common.Types.IntRange()
                    {
                        Min = options.BoundsRange.XRange.Min,
                        Max = options.BoundsRange.XRange.Max
                    };
                }
                if(options.BoundsRange.YRange != null)
                {
                    opt.BoundsRange.YRange = new JALNOBEX.Common.Types.IntRange()
                    {
                        Min = options.BoundsRange.YRange.Min,
                        Max = options.BoundsRange.YRange.Max
                    };
                } 
                if(options.BoundsRange.WidthRange != null)
                {
                    opt.BoundsRange.WidthRange = new JALNOBEX.Common.Types.IntRange()
                    {
                        Min = options.BoundsRange.WidthRange.Min,
                        Max = options.BoundsRange.WidthRange.Max
                    };
                }
                if(options.BoundsRange.HeightRange != null)
                {
                    opt.BoundsRange.HeightRange = new JALNOBEX.Common.Types.IntRange()
                    {
                        Min = options.BoundsRange.HeightRange.Min,
                        Max = options.BoundsRange.HeightRange.Max
                    };
                }

                // Only Extension is checked here. A null Extension.Rotate still works because the
                // RotateOptions converter, called as an extension method, returns null for null
                // input.
                if(options.Extension != null) 
                {
                    opt.Rotate = options.Extension.Rotate.ToCommonType();
                }

                return opt;
            }
            return null;
        }

        /// <summary>
        /// Mirror of the ONVIF-bound RotateOptions converter: modes keep their length and order, a
        /// null mode array leaves Modes unset, and RotateModeToCommon throws FormatException for
        /// unknown values.
        /// </summary>
        public static JALNOBEX.Common.Types.RotateOptions ToCommonType(this JALNOBEX.Onvif.Contract.Types.RotateOptions options)
        {
            if (options == null) 
            { 
                return null; 
            }
            var rotateOptions = new JALNOBEX.Common.Types.RotateOptions()
            {
                DegreeList = options.DegreeList
            };
            if(options.Mode == null) 
            { 
                return rotateOptions; 
            }

            rotateOptions.Modes = new JALNOBEX.Common.Types.RotateMode[options.Mode.Length];

            for (int i = 0; i < options.Mode.Length; i++)
            {
                rotateOptions.Modes[i] = VideoSourceConfigurationExtension.RotateModeToCommon(options.Mode[i]);
            }

            return rotateOptions;
        }
    }
}
