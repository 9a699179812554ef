/*
 * Imaging options check that passes when the first video source's options contain a brightness
 * range. The range is kept in Brightness and serialized by GetData.
 */
using System;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics.Tests.Imaging
{

    public class GetBrightnessOptionsTest : GetImagingOptionsBaseTest
    {
        public override string Name => "Brightness";

        public FloatRange Brightness { get; set; }

        protected override bool GetSpecificOptions(JALNOBEX.Common.Types.Options.ImagingOptions options, string sourceToken)
        {
            // A null VisualSettings and a null Brightness both throw, so Brightness is never null
            // after this method returns true.
            if (options.VisualSettings?.Brightness == null)
            {
                throw new Exception($"GetImagingOptions failed devie didn't return any Brightness options for video sorce:{sourceToken}");
            }
            Brightness = options.VisualSettings?.Brightness;
            return true;
        }

        public override string GetData()
        {
            return Brightness.ToJson();
        }
    }
}
