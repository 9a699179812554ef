/*
 * Converts PTZ configuration options between the Onvif contract and NVR types in both directions:
 * the control-direction flip and reverse modes, the timeout range and the coordinate spaces. Enum
 * arrays go through ParsEnumArr, which matches members by name rather than by number, and spaces
 * are handed to PTZSpacesExtension. Each level returns null for a null input.
 */
using System;
using System.Collections.Generic;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class PTZConfigurationOptionsExtention
    {
        public static PTZConfigurationOptions ToCommonType(this JALNOBEX.Onvif.Contract.Types.PTZConfigurationOptions options)
        {
            if (options == null) return null;

            return new PTZConfigurationOptions
            {
                PTControlDirection = options.PTControlDirection == null
                    ? null
                    : new PTControlDirectionOptions
                    {
                        EFlipField = options.PTControlDirection.EFlip.ToCommonType(),
                        ReverseField = options.PTControlDirection.Reverse.ToCommonType()
                    },

                PTZTimeout = options.PTZTimeout == null ? null : new DurationRange
                {
                    Max = options.PTZTimeout.Max,
                    Min = options.PTZTimeout.Min
                },
                Spaces = options.Spaces == null ? null : PTZSpacesExtension.ToCommonType(options.Spaces)
            };
        }

        /// <summary>
        /// A null options object and an options object with a null Mode both give null, so after a
        /// round trip through ToOnvif the second case comes back as a null EFlipOptions.
        /// </summary>
        public static EFlipMode[] ToCommonType(this JALNOBEX.Onvif.Contract.Types.EFlipOptions options)
        {
            return options == null || options.Mode == null ? null : ParsEnumArr<JALNOBEX.Onvif.Contract.Types.EFlipMode, EFlipMode>(options.Mode);
        }

        /// <summary>
        /// Each source value is turned into its name with ToString and parsed into TDestination
        /// with Enum.Parse, so a source member named On maps to the destination member named On
        /// whatever its number. A name absent from TDestination throws ArgumentException and no
        /// array is returned. Order and duplicates are kept, and an empty input gives an empty
        /// array, not null.
        /// </summary>
        public static TDestination[] ParsEnumArr<TSource, TDestination>(TSource[] sourse)
        {
            if (sourse == null) return null;

            List<TDestination> result = new List<TDestination>();

            Object enumItem;

            foreach (TSource item in sourse)
            {
                enumItem = Enum.Parse(typeof(TDestination), item.ToString());
                if (enumItem != null) result.Add((TDestination)enumItem);
            }

            return result.ToArray();
        }

        public static JALNOBEX.Onvif.Contract.Types.EFlipOptions ToOnvif(this EFlipMode[] options)
        {
            return options == null ? null : new JALNOBEX.Onvif.Contract.Types.EFlipOptions
            {
                Mode = ParsEnumArr<EFlipMode, JALNOBEX.Onvif.Contract.Types.EFlipMode>(options)
            };
        }

        public static ReverseMode[] ToCommonType(this JALNOBEX.Onvif.Contract.Types.ReverseOptions options)
        {
            return options == null || options.Mode == null ? null : ParsEnumArr<JALNOBEX.Onvif.Contract.Types.ReverseMode, ReverseMode>(options.Mode);
        }

        /// <summary>
        /// Reverse modes are wrapped inline here, while flip modes use the ToOnvif extension above.
        /// Spaces.ToOnvif is an extension call, so a null Spaces yields null instead of throwing.
        /// </summary>
        public static JALNOBEX.Onvif.Contract.Types.PTZConfigurationOptions ToOnvif(this PTZConfigurationOptions options)
        {
            if (options == null) return null;

            return new JALNOBEX.Onvif.Contract.Types.PTZConfigurationOptions
            {
                PTControlDirection = options.PTControlDirection == null ? null : new JALNOBEX.Onvif.Contract.Types.PTControlDirectionOptions
                {
                    EFlip = options.PTControlDirection.EFlipField.ToOnvif(),
                    Reverse = options.PTControlDirection.ReverseField == null ? null : new JALNOBEX.Onvif.Contract.Types.ReverseOptions
                    {
                        Mode = ParsEnumArr<ReverseMode, JALNOBEX.Onvif.Contract.Types.ReverseMode>(options.PTControlDirection.ReverseField)
                    }
                },

                PTZTimeout = options.PTZTimeout == null ? null : new JALNOBEX.Onvif.Contract.Types.DurationRange
                {
                    Max = options.PTZTimeout.Max,
                    Min = options.PTZTimeout.Min
                },

                Spaces = options.Spaces.ToOnvif()
            };
        }
    }
}
