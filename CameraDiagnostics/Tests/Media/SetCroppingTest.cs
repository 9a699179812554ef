/*
 * Changes the crop bounds of the first video source configuration to a rectangle computed from the
 * device's advertised bounds ranges, reads the configuration back to verify it, and always
 * restores the original bounds. The new origin is the midpoint of each X and Y range that is not
 * fixed, and the width and height stretch from that point to the range maximum. Axes without a
 * usable range keep their current values. The test fails if no range allows change, if the
 * computed rectangle equals the current one, or if the device reports different bounds afterwards.
 */
using System;
using System.Linq;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Types;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;

namespace CameraDiagnostics.Tests.Media
{
    [Video]
    class SetCroppingTest : ITest
    {
        public string Name => "Set Cropping - SetVideoSourceConfiguration";

        public bool Succeeded { get; private set; }

        public bool Mandatory => true;

        public string Error { get; private set; }

        public IntRectangle NewConfig { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var data = await device.LoadDeviceData();
                // Only the first configuration is used, and null means the device returned none.
                var config = data.VideoSourceConfigurations.FirstOrDefault();
                if (config == null)
                    throw new Exception("Device didn't return any VideoSourceConfigurtion");

                // Cropping counts as unsupported when BoundsRange is missing or when all four
                // ranges are fixed (Max equals Min). Missing ranges compare as equal here.
                if (data.VideoSourceOptions?.BoundsRange == null ||
                    (data.VideoSourceOptions.BoundsRange.HeightRange?.Max ==
                     data.VideoSourceOptions.BoundsRange.HeightRange?.Min &&
                     data.VideoSourceOptions.BoundsRange.WidthRange?.Max ==
                     data.VideoSourceOptions.BoundsRange.WidthRange?.Min &&
                     data.VideoSourceOptions.BoundsRange.XRange?.Max ==
                     data.VideoSourceOptions.BoundsRange.XRange?.Min &&
                     data.VideoSourceOptions.BoundsRange.YRange?.Max == data.VideoSourceOptions.BoundsRange.YRange?.Min
                     ))
                    throw new Exception("Device does not support cropping options");

                // For a variable range, y is the midpoint. Example: a Y range of 0 to 1080 gives
                // (1080 - 0) / 2 + 0 = 540. Otherwise the current Y is kept.
                var y = data.VideoSourceOptions.BoundsRange.YRange == null ||
                        data.VideoSourceOptions.BoundsRange.YRange.Max ==
                        data.VideoSourceOptions.BoundsRange.YRange.Min
                    ? config.Bounds.Y
                    : (data.VideoSourceOptions.BoundsRange.YRange.Max -
                       data.VideoSourceOptions.BoundsRange.YRange.Min) / 2 +
                      data.VideoSourceOptions.BoundsRange.YRange.Min;

                var x = data.VideoSourceOptions.BoundsRange.XRange == null ||
                        data.VideoSourceOptions.BoundsRange.XRange.Max ==
                        data.VideoSourceOptions.BoundsRange.XRange.Min
                    ? config.Bounds.X
                    : (data.VideoSourceOptions.BoundsRange.XRange.Max -
                       data.VideoSourceOptions.BoundsRange.XRange.Min) / 2 +
                      data.VideoSourceOptions.BoundsRange.XRange.Min;

                // The width runs from x to the width maximum, offset by the X minimum. Example: a
                // width maximum of 1920, x = 960 and an X minimum of 0 give 960. If x did not
                // move, the current width is kept.
                var width = x == config.Bounds.X || data.VideoSourceOptions.BoundsRange.WidthRange == null ||
                            data.VideoSourceOptions.BoundsRange.XRange == null
                    ? config.Bounds.Width
                    : data.VideoSourceOptions.BoundsRange.WidthRange.Max - x -
                      data.VideoSourceOptions.BoundsRange.XRange.Min;

                // Same as for width. With the Y example above and a height maximum of 1080, the
                // height is 1080 - 540 - 0 = 540.
                var height = y == config.Bounds.Y || data.VideoSourceOptions.BoundsRange.HeightRange == null ||
                             data.VideoSourceOptions.BoundsRange.YRange == null
                    ? config.Bounds.Height
                    : (data.VideoSourceOptions.BoundsRange.HeightRange.Max - y -
                       data.VideoSourceOptions.BoundsRange.YRange.Min);

                NewConfig =  new IntRectangle()
                {
                    Height = height,
                    Width = width,
                    X = x,
                    Y = y
                };

                // Kept before Bounds is reassigned, so the finally block can write the original
                // rectangle back.
                var oldBounds = config.Bounds;
                // Equal bounds would make the set-and-verify step prove nothing, so the test stops
                // here.
                if (NewConfig.Height == oldBounds.Height && NewConfig.Width == oldBounds.Width &&
                    NewConfig.X == oldBounds.X && NewConfig.Y == oldBounds.Y)
                    throw new Exception("Could not calculate new bounds");

                // This changes the loaded configuration object, which is the same object later
                // used for the restore.
                config.Bounds = NewConfig;
                try
                {
                await device.deviceHandler.DeviceProvider.SetVideoSourceConfiguration(config);
                var getconfig = await device.deviceHandler.DeviceProvider.GetVideoSourceConfiguration(config.Token);
                var newBounds = getconfig.Bounds;
                // The check fails when any of the four values differs, so a partial update fails.
                if (NewConfig.Height != newBounds.Height || NewConfig.Width != newBounds.Width ||
                    NewConfig.X != newBounds.X || NewConfig.Y != newBounds.Y)
                    throw new Exception("Device didn't update new bounds");
                }
                finally
                {
                // Return the camera to previous state.
                config.Bounds = oldBounds;
                await device.deviceHandler.DeviceProvider.SetVideoSourceConfiguration(config);
                }
                // Reached only after both the verification and the restore complete, so a failed
                // restore also fails the test.
                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = $"{e.Message} {Error}";
                Succeeded = false;
            }

            return Succeeded;
        }

        public string GetData()
        {
            return NewConfig.ToJson();
        }
    }
}
