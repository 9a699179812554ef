/*
 * Imaging options check that passes when the first video source's options include a backlight
 * compensation mode. The mode is kept as an enum value for GetData.
 */
using System;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics.Tests.Imaging
{

    public class GetBackLightCompensationOptionsTest : GetImagingOptionsBaseTest
    {
        public override string Name => "Back Light Compensation";

        public BacklightCompensationMode Mode { get; private set; }

        protected override bool GetSpecificOptions(JALNOBEX.Common.Types.Options.ImagingOptions options, string sourceToken)
        {
            // A missing BacklightCompensation block and a null Mode both throw here, because the
            // null-conditional yields null in either case. Value below is therefore always
            // present.
            if (options.BacklightCompensation?.Mode == null)
            {
                throw new Exception($"GetImagingOptions failed devie didn't return any BacklightCompensation options for video sorce:{sourceToken}");
            }
            Mode = options.BacklightCompensation.Mode.Value;
            return true;
        }

        public override string GetData()
        {
            return Mode.ToJson();
        }
    }
}
