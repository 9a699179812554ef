/*
 * Imaging options check that passes when the options for the first video source include a color
 * saturation range. The range is stored for GetData to serialize.
 */
using System;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics.Tests.Imaging
{

    public class GetColorOptionsTest : GetImagingOptionsBaseTest
    {
        public override string Name => "Color";


        public FloatRange ColorSaturation { get; private set; }

        protected override bool GetSpecificOptions(JALNOBEX.Common.Types.Options.ImagingOptions options, string sourceToken)
        {
            // The extra null-conditional on options means a null options object also throws this
            // message, rather than a null reference error.
            if (options?.VisualSettings?.ColorSaturation == null)
            {
                throw new Exception($"GetImagingOptions failed devie didn't return any ColorSaturation options for video sorce:{sourceToken}");
            }
            ColorSaturation = options.VisualSettings.ColorSaturation;
            return true;
        }
        public override string GetData()
        {
            return ColorSaturation.ToJson();
        }
    }
}
