/*
 * Converts a contract preset tour options object into its NVR form. The top-level method passes
 * the starting condition and the tour spot to the two overloads below, which are chosen by
 * argument type. Those overloads copy duration, integer and float ranges field by field and
 * translate direction enums with a switch. Null at any nested level yields null there rather than
 * an exception, but an unknown direction value throws.
 */
using System;
using System.Collections.Generic;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    public static class PTZPresetTourOptionsExtension
    {
        public static PTZPresetTourOptions ToCommonType(this JALNOBEX.Onvif.Contract.Types.PTZPresetTourOptions options)
        {
            if (options == null) return null;

            return new PTZPresetTourOptions
            {
                AutoStart = options.AutoStart,
                StartingCondition = options.StartingCondition.ToCommonType(),
                PresetDetail = options.TourSpot.ToCommonType()
            };
        }

        /// <summary>
        /// StayTime is converted first, so it survives even when PresetDetail is absent; in that
        /// case the early return leaves the home, token and space fields unset.
        /// </summary>
        public static PTZPresetTourPresetDetailOptions ToCommonType(this JALNOBEX.Onvif.Contract.Types.PTZPresetTourSpotOptions options)
        {
            if (options == null) return null;

            var result = new PTZPresetTourPresetDetailOptions
            {
                StayTime = options.StayTime == null ? null : new DurationRange
                {
                    Max = options.StayTime.Max,
                    Min = options.StayTime.Min
                },

            };

            if (options.PresetDetail == null) return result;

            // Home counts only when it is marked as specified: Home = true with HomeSpecified =
            // false gives false.
            result.Home = (options.PresetDetail.HomeSpecified && options.PresetDetail.Home);
            result.PresetToken = options.PresetDetail.PresetToken;
            // Each range is copied only when present, so a space with an XRange and no YRange
            // keeps YRange null.
            result.PanTiltPositionSpace = options.PresetDetail.PanTiltPositionSpace == null ? null : new Space2DDescription
            {
                URI = options.PresetDetail.PanTiltPositionSpace.URI,
                YRange = options.PresetDetail.PanTiltPositionSpace.YRange == null ? null : new FloatRange
                {
                    Min = options.PresetDetail.PanTiltPositionSpace.YRange.Min,
                    Max = options.PresetDetail.PanTiltPositionSpace.YRange.Max
                },
                XRange = options.PresetDetail.PanTiltPositionSpace.XRange == null ? null : new FloatRange
                {
                    Min = options.PresetDetail.PanTiltPositionSpace.XRange.Min,
                    Max = options.PresetDetail.PanTiltPositionSpace.XRange.Max
                }
            };

            result.ZoomPositionSpace = options.PresetDetail.ZoomPositionSpace == null ? null : new Space1DDescription
            {
                URI = options.PresetDetail.ZoomPositionSpace.URI,
                XRange = options.PresetDetail.ZoomPositionSpace.XRange == null ? null : new FloatRange
                {
                    Min = options.PresetDetail.ZoomPositionSpace.XRange.Min,
                    Max = options.PresetDetail.ZoomPositionSpace.XRange.Max
                }
            };

            return result;

        }

        /// <summary>
        /// The direction array goes through ToCommon, RecurringDuration into a DurationRange and
        /// RecurringTime into an IntRange, each null when missing.
        /// </summary>
        public static PTZPresetTourStartingConditionOptions ToCommonType(this JALNOBEX.Onvif.Contract.Types.PTZPresetTourStartingConditionOptions options)
        {
            if (options == null) return null;

            return new PTZPresetTourStartingConditionOptions
            {
                Direction = ToCommon(options.Direction),
                RecurringDuration = options.RecurringDuration == null ? null : new DurationRange
                {
                    Max = options.RecurringDuration.Max,
                    Min = options.RecurringDuration.Min
                },
                RecurringTime = options.RecurringTime == null ? null : new IntRange
                {
                    Max = options.RecurringTime.Max,
                    Min = options.RecurringTime.Min
                }
            };
        }
        /// <summary>
        /// Keeps the order of the input, and an empty array gives an empty array. A single unknown
        /// element aborts the whole conversion with the exception from the single-value overload.
        /// </summary>
        private static PTZPresetTourDirection[] ToCommon(JALNOBEX.Onvif.Contract.Types.PTZPresetTourDirection[] direction)
        {
            if (direction == null) return null;

            List<PTZPresetTourDirection> result = new List<PTZPresetTourDirection>();

            foreach (var item in direction)
            {
                result.Add(ToCommon(item));
            }

            return result.ToArray();
        }
        /// <summary>
        /// Only Backward and Forward are mapped; any other value throws ArgumentException with the
        /// parameter name tourDirection.
        /// </summary>
        private static PTZPresetTourDirection ToCommon(JALNOBEX.Onvif.Contract.Types.PTZPresetTourDirection tourDirection)
        {
            switch (tourDirection)
            {
                case JALNOBEX.Onvif.Contract.Types.PTZPresetTourDirection.Backward:
                    return PTZPresetTourDirection.Backward;

                case JALNOBEX.Onvif.Contract.Types.PTZPresetTourDirection.Forward:
                    return PTZPresetTourDirection.Forward;
            }
            throw new ArgumentException(string.Format("Unknown value {0}", tourDirection), "tourDirection");
        }
    }
}
