/*
 * Converts relay output options between the NVR options type and the ONVIF contract type, in both
 * directions. ToOnvif writes the delay times as one space-separated string of seconds and maps
 * each mode through ConvertRealyModeToOnvif. ToCommonType splits that string and passes the pieces
 * to ParseDelayTimes, which tries TimeSpanConvertor.ISOToTimeSpan first and then plain seconds. It
 * maps modes back through ConvertRealyModeToCommon. Delay parse failures are logged as warnings
 * and tolerated, while an unknown relay mode throws ArgumentOutOfRangeException in either
 * direction.
 */
namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using JALNOBEX.Onvif.Contract.Types;

    public static class RelayOutputOptionsExtension
    {
        /// <summary>
        /// Returns null for null input. On the ONVIF side the relay is identified by RelayId,
        /// written as a string token.
        /// </summary>
        public static RelayOutputOptions ToOnvif(this NVR.Types.Options.RelayOutputOptions options)
        {
            if (options == null)
            {
                return null;
            }

            // DiscreteSpecified follows Discrete, so a false value is sent as unspecified rather
            // than as an explicit false. DelayTimes stays null when the source has no delay list.
            var result = new RelayOutputOptions
                             {
                                 DelayTimes = null,
                                 Discrete = options.Discrete,
                                 DiscreteSpecified = options.Discrete,
                                 token = options.RelayId.ToString()
                             };
            if (options.DelayTimes != null)
            {
                // Delays are sent as plain seconds joined by spaces, e.g. 1.5s and 10s become "1.5
                // 10". The number format is culture-invariant.
                var strs = options.DelayTimes.Select(o => o.TotalSeconds.ToString(CultureInfo.InvariantCulture)).ToArray();
                result.DelayTimes = string.Join(" ", strs);
            }

            // Modes is not null-checked here, so a null Modes throws. Any mode other than Bistable
            // or Monostable throws ArgumentOutOfRangeException.
            result.Mode = options.Modes.Select(ConvertRealyModeToOnvif).ToArray();

            return result;
        }

        /// <summary>
        /// Maps Bistable and Monostable one to one, and any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static RelayMode ToOnvifType(DigitalIOMode digitalIoMode)
        {
            switch (digitalIoMode)
            {
                case DigitalIOMode.Bistable:
                    return RelayMode.Bistable;

                case DigitalIOMode.Monostable:
                    return RelayMode.Monostable;

                default:
                    throw new ArgumentOutOfRangeException("digitalIoMode");
            }
        }

        /// <summary>
        /// Returns null for null input. ToOnvif writes RelayId into the token, while this method
        /// copies the token into RelayToken.
        /// </summary>
        public static NVR.Types.Options.RelayOutputOptions ToCommonType(this RelayOutputOptions options)
        {
            if (options == null)
            {
                return null;
            }

            // DelayTimes starts as an empty array, so a missing or unparsable delay list still
            // leaves a non-null value. Discrete is true only when the device both marks it
            // specified and sets it.
            var result = new NVR.Types.Options.RelayOutputOptions
                             {
                                 DelayTimes = new TimeSpan[0],
                                 Discrete = options.DiscreteSpecified && options.Discrete,
                                 RelayToken = options.token
                             };

            // Any exception from splitting or parsing is caught and logged here, leaving the empty
            // DelayTimes in place, so a bad delay list does not stop the rest of the conversion.
            try
            {
                if (options.DelayTimes != null)
                {
                    // Splits on single spaces, for example "1.5 10" gives ["1.5", "10"]. Two
                    // adjacent spaces pass an empty entry on to ParseDelayTimes.
                    var delayStrings = options.DelayTimes.Split(new[] { ' ' });
                    result.DelayTimes = ParseDelayTimes(delayStrings);
                }
            }
            catch (Exception ex)
            {
                JALNOBEX.Common.TenantLocator.ResolveLog("JALNOBEX.NVR.Types").Warn(
                    string.Format(
                        "RelayOutputOptionsExtension - ToCommonType, Error ex:{0}",
                        ex.Message),
                    Array.Empty<object>());
            }

            // Mode conversion sits outside the try block, so a null Mode (ArgumentNullException
            // from Select) or an unknown RelayMode value reaches the caller.
            result.Modes = options.Mode.Select(ConvertRealyModeToCommon).ToArray();

            return result;
        }

        /// <summary>
        /// Parses the entries in order and returns only those that succeed, so the result can be
        /// shorter than the input. Each entry is first offered to TimeSpanConvertor.ISOToTimeSpan
        /// and, only if that fails, read as a number of seconds.
        /// </summary>
        private static TimeSpan[] ParseDelayTimes(string[] deleyOptionsStr)
        {
            var result = new List<TimeSpan>();

            foreach (var delayStr in deleyOptionsStr)
            {
                TimeSpan dTime;
                if (JALNOBEX.Common.Utilities.TimeSpanConvertor.ISOToTimeSpan(delayStr, out dTime))
                {
                    result.Add(dTime);
                }
                else
                {
                    try
                    {
                        // float.Parse uses the invariant culture, so "1.5" parses whatever the
                        // current decimal separator is.
                        dTime = TimeSpan.FromSeconds(float.Parse(delayStr, CultureInfo.InvariantCulture));
                        result.Add(dTime);
                    }
                    catch (Exception ex)
                    {
                        // An entry that neither form accepts is logged together with its text and
                        // skipped, instead of failing the whole list.
                        JALNOBEX.Common.TenantLocator.ResolveLog("JALNOBEX.NVR.Types").Warn(
                            string.Format(
                                "RelayOutputOptionsExtension - ParseDelayTimes, Error parse time:{0} ex:{1}",
                                delayStr,
                                ex.Message),
                            Array.Empty<object>());
                    }
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Bistable maps to Bistable and Monostable maps to Monostable, the reverse of
        /// ConvertRealyModeToOnvif.
        /// </summary>
        private static DigitalIOMode ConvertRealyModeToCommon(RelayMode relayMode)
        {
            switch (relayMode)
            {
                case RelayMode.Bistable:
                    return DigitalIOMode.Bistable;
                case RelayMode.Monostable:
                    return DigitalIOMode.Monostable;
                default:
                    throw new ArgumentOutOfRangeException("relayMode");
            }
        }

        /// <summary>
        /// Inverse of ConvertRealyModeToCommon, applied by ToOnvif to each mode in the list.
        /// </summary>
        private static RelayMode ConvertRealyModeToOnvif(DigitalIOMode relayMode)
        {
            switch (relayMode)
            {
                case DigitalIOMode.Bistable:
                    return RelayMode.Bistable;
                case DigitalIOMode.Monostable:
                    return RelayMode.Monostable;
                default:
                    throw new ArgumentOutOfRangeException("relayMode");
            }
        }
    }
}
