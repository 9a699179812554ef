/*
 * Imaging options check that passes when the first video source's options contain a contrast
 * range. The range is kept in Contrast for GetData.
 */
using System;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics.Tests.Imaging
{

    public class GetContrastOptionsTest : GetImagingOptionsBaseTest
    {
        public override string Name => "Contrast";

        public FloatRange Contrast { get; private set; }

        protected override bool GetSpecificOptions(JALNOBEX.Common.Types.Options.ImagingOptions options, string sourceToken)
        {
            // A missing VisualSettings and a missing Contrast are reported with the same message,
            // which names the source token.
            if (options.VisualSettings?.Contrast == null)
            {
                throw new Exception($"GetImagingOptions failed devie didn't return any Contrast options for video sorce:{sourceToken}");
            }
            Contrast = options.VisualSettings?.Contrast;
            return true;
        }
        public override string GetData()
        {
            return Contrast.ToJson();
        }
    }
}
