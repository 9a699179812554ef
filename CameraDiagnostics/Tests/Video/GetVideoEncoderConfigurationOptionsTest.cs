/*
 * Fetches the device-wide video encoder options, with both arguments null. It checks that JPEG and
 * H264 are each offered with quality, bitrate, frame-rate and resolution data, plus a GOV length
 * range for H264. Each missing part adds a message to Error. After non-null options have been
 * scanned, Succeeded is set from whether Error is still empty.
 */
using System;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Video
{
    [Video]
    internal class GetVideoEncoderConfigurationOptionsTest : ITest
    {
        public string Name => "Get Video Encoder Configuration Options";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public VideoEncoderConfigurationOptions Options { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                Succeeded = true;
                bool foundJpeg = false;
                bool foundH264 = false;

                this.Options = await device.deviceHandler.DeviceProvider.GetVideoEncoderConfigurationOptions(null, null);
                if (this.Options != null)
                {
                    // Every option entry is examined, so several entries of the same encoding each
                    // add their own messages.
                    foreach (var option in this.Options.Options)
                    {
                        // An entry whose Encoding is neither JPEG nor H264 is passed over without
                        // any message.
                        if (option.Encoding == VideoEncodingType.JPEG)
                        {
                            foundJpeg = true;
                            if (option.QualityRange == null)
                            {
                                Error = "options.QualityRange == null";
                            }
                            if (option.BitrateRange == null)
                            {
                                // Each message is put in front of Error followed by ", ", and a
                                // null Error interpolates as empty text. A JPEG entry missing
                                // BitrateRange and then FrameRates leaves "options.JPEG.FrameRates
                                // == null, options.JPEG.BitrateRange == null, ".
                                Error = $"options.JPEG.BitrateRange == null, {Error}";
                            }
                            if (option.FrameRates == null)
                            {
                                Error = $"options.JPEG.FrameRates == null, {Error}";
                            }
                            if (option.ResolutionsAvailable == null)
                            {
                                Error = $"options.JPEG.ResolutionsAvailable == null, {Error}";
                            }
                        }
                        if (option.Encoding == VideoEncodingType.H264)
                        {
                            foundH264 = true;
                            if (option.QualityRange == null)
                            {
                                Error = "options.QualityRange == null";
                            }
                            if (option.BitrateRange == null)
                            {
                                Error = $"options.H264.BitrateRange == null, {Error}";
                            }
                            if (option.FrameRates == null)
                            {
                                Error = $"options.H264.FrameRates == null, {Error}";
                            }
                            if (option.ResolutionsAvailable == null)
                            {
                                Error = $"options.H264.ResolutionsAvailable == null, {Error}";
                            }
                            if (option.GovLengthRange == null)
                            {
                                Error = $"options.H264.GovLengthRange == null, {Error}";
                            }
                        }
                    }
                    // A missing encoding is reported only after all entries have been seen, since
                    // a single entry of an encoding is enough to set its flag.
                    if (!foundJpeg)
                    {
                        Error = $"options.JPEG == null, {Error}";
                    }
                    if (!foundH264)
                    {
                        Error = $"options.H264 == null, {Error}";
                    }
                    // Any message at all makes the test fail, even one that only reports a missing
                    // encoding.
                    this.Succeeded = string.IsNullOrEmpty(Error);
                }
            }
            catch (Exception ex)
            {
                // Keeps the messages gathered before the exception, placed after the exception's
                // own message. The result is false whatever was found so far.
                this.Error = $"{ex.Message}, {Error}";
                this.Succeeded = false;
            }
            return this.Succeeded;
        }

        public string GetData()
        {
            return this.Options.ToJson();
        }
    }
}
