/*
 * Imaging options check that passes when the first video source's options include a wide dynamic
 * range mode. It keeps the whole WideDynamicRange options object for GetData.
 */
using System;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;

namespace CameraDiagnostics.Tests.Imaging
{
    public class GetWDROptionsTest : GetImagingOptionsBaseTest
    {
        public override string Name => "WDR";

        public WideDynamicRangeOptions WideDynamicRange { get; private set; }

        protected override bool GetSpecificOptions(JALNOBEX.Common.Types.Options.ImagingOptions options, string sourceToken)
        {
            if (options.WideDynamicRange?.Mode == null)
            {
                throw new Exception($"GetImagingOptions failed devie didn't return any WideDynamicRange options for video sorce:{sourceToken}");
            }
            // Only Mode is checked, but the complete options object is stored, so the serialized
            // data carries more than the mode.
            WideDynamicRange = options.WideDynamicRange;
            return true;
        }

        public override string GetData()
        {
            return WideDynamicRange.ToJson();
        }
    }
}
