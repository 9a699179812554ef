using System;
using System.Xml;

namespace JALNOBEX.Common.Utilities
{
    /// <summary>
    /// TimeSpan to and from ISO 8601 durations (xs:duration), e.g. 90 minutes is "PT1H30M".
    /// </summary>
    public static class TimeSpanConvertor
    {
        public static string ToISOTimeFormat(TimeSpan timeSpan)
        {
            return XmlConvert.ToString(timeSpan);
        }

        /// <summary>
        /// Throws FormatException for text that is not an ISO 8601 duration.
        /// </summary>
        public static TimeSpan ParseIso(string iso)
        {
            return XmlConvert.ToTimeSpan(iso);
        }

        public static bool ISOToTimeSpan(string iso, out TimeSpan timeSpan)
        {
            timeSpan = TimeSpan.Zero;
            if (string.IsNullOrWhiteSpace(iso))
                return false;

            try
            {
                timeSpan = XmlConvert.ToTimeSpan(iso.Trim());
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        /// <summary>
        /// The duration, or defaultValue when the text is not one.
        /// </summary>
        public static TimeSpan TryISOToTimeSpan(string iso, TimeSpan defaultValue)
        {
            TimeSpan timeSpan;
            return ISOToTimeSpan(iso, out timeSpan) ? timeSpan : defaultValue;
        }
    }
}
