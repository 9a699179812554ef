/*
 * Imaging options check that passes when the first video source's day-night options list IR cut
 * filter modes. The nullable value is unwrapped into IRCutFilterModes for GetData.
 */
using System;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics.Tests.Imaging
{

    public class GetDayNightOptionsTest : GetImagingOptionsBaseTest
    {
        public override string Name => "Day Night";

        public InfraredCutFilterMode IRCutFilterModes { get; private set; }

        protected override bool GetSpecificOptions(JALNOBEX.Common.Types.Options.ImagingOptions options, string sourceToken)
        {
            if (options.DayNight?.IRCutFilterModes == null)
            {
                throw new Exception($"GetImagingOptions failed devie didn't return any IRCutFilterModes options for video sorce:{sourceToken}");
            }
            // The null check above guarantees that Value exists here, so this read cannot throw
            // InvalidOperationException.
            IRCutFilterModes = options.DayNight.IRCutFilterModes.Value;
            return true;
        }

        public override string GetData()
        {
            return IRCutFilterModes.ToJson();
        }
    }
}
