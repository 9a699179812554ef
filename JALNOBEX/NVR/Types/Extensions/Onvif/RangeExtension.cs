/*
 * Copies Min and Max between the contract and NVR float range types in either direction, returning
 * null for null. The values are not checked, so a range with Min above Max passes through
 * unchanged.
 */
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types.Extensions.Onvif
{
    internal static class RangeExtension
    {
        internal static JALNOBEX.Onvif.Contract.Types.FloatRange ToOnvif(this FloatRange range)
        {
            return range == null ? null : new JALNOBEX.Onvif.Contract.Types.FloatRange
            {
                Min = range.Min,
                Max = range.Max
            };
        }

        internal static FloatRange ToCommonType(this JALNOBEX.Onvif.Contract.Types.FloatRange range)
        {
            return range == null ? null : new FloatRange
            {
                Min = range.Min,
                Max = range.Max
            };
        }
    }
}
