/*
 * Options for configuring a preset tour, split into auto-start support, starting-condition options
 * and per-spot preset detail options, each held in its own nested object.
 */
using System;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    public class PTZPresetTourOptions
    {
        public bool AutoStart { get; set; }
        public PTZPresetTourStartingConditionOptions StartingCondition { get; set; }
        public PTZPresetTourPresetDetailOptions PresetDetail { get; set; }
    }

    public class PTZPresetTourStartingConditionOptions
    {
        /// <summary>
        /// Allowed range for the recurring time of a tour.
        /// </summary>
        public IntRange RecurringTime { get; set; }
        public DurationRange RecurringDuration { get; set; }
        public PTZPresetTourDirection[] Direction { get; set; }
    }

    public class PTZPresetTourPresetDetailOptions
    {
        /// <summary>
        /// Preset tokens that a tour spot may refer to.
        /// </summary>
        public string[] PresetToken { get; set; }
        public Boolean Home { get; set; }
        public Space2DDescription  PanTiltPositionSpace{ get; set; }
        public Space1DDescription ZoomPositionSpace { get; set; }
        /// <summary>
        /// Allowed range of durations for staying at one spot.
        /// </summary>
        public DurationRange StayTime { get; set; }
    }
}
