/*
 * Imaging options check that passes when the first video source's options report auto-focus modes.
 * The modes are kept as an AutoFocusMode value for GetData to serialize.
 */
using System;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;

namespace CameraDiagnostics.Tests.Imaging
{

    public class GetFocusOptionsTest : GetImagingOptionsBaseTest
    {
        public override string Name => "Focus";

        public AutoFocusMode FocusModes { get; private set; }

        protected override bool GetSpecificOptions(JALNOBEX.Common.Types.Options.ImagingOptions options, string sourceToken)
        {
            // A missing Focus block and a null AutoFocusModes share this failure, so Value below
            // is always present.
            if (options.Focus?.AutoFocusModes == null)
            {
                throw new Exception($"GetImagingOptions failed devie didn't return any Focus options for video sorce:{sourceToken}");
            }
            FocusModes = options.Focus.AutoFocusModes.Value;
            return true;
        }

        public override string GetData()
        {
            return FocusModes.ToJson();
        }
    }
}
