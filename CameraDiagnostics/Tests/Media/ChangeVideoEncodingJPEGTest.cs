/*
 * Targets JPEG. It keeps the identity, multicast and GOP settings of the profile's current encoder
 * configuration and takes the rest from the device's JPEG option entry.
 */
using System;
using System.Linq;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.Types;
using  CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Types.Options;

namespace CameraDiagnostics.Tests.Media
{
    class ChangeVideoEncodingJPEGTest : ChangeVideoEncodingBase
    {
        public override string Name => "Change AS Video Encoding To JPEG - SetVideoEncoderConfiguration";
        protected override VideoEncodingType Encoding => VideoEncodingType.JPEG;

        protected override VideoEncoderConfiguration GetNewConfig(Profile profile, VideoEncoderConfiguration oldconfig,
            VideoEncoderConfigurationOptions options)
        {
            var encodingOption = options.Options.FirstOrDefault(i => i.Encoding == Encoding);
            // Only the JPEG entry is required; unlike the H264 and H265 variants, no compression
            // profile is read or set.
            if (encodingOption is null)
                throw new Exception($"profile [{profile.Name}] don't have {Encoding} option");

            // GOP size is carried over from the current configuration instead of coming from the
            // options. Quality and bitrate take the range maximum or keep the current value. FPS
            // is the highest listed rate, or 30 when the list is empty, and the resolution is the
            // first listed, or null.
            return new VideoEncoderConfiguration
            {
                Name = oldconfig.Name,
                AutoStart = oldconfig.AutoStart,
                TTL = oldconfig.TTL,
                Token = oldconfig.Token,
                MulticastAddress = oldconfig.MulticastAddress,
                MulticastPort = oldconfig.MulticastPort,
                VideoEncoding = VideoEncodingType.JPEG,
                Quality = encodingOption.QualityRange?.Max ?? oldconfig.Quality,
                Bitrate = encodingOption.BitrateRange?.Max ?? oldconfig.Bitrate,
                FPS = (int)(encodingOption.FrameRates.Length == 0 ? 30 : encodingOption.FrameRates.Max()),
                GopSize = oldconfig.GopSize,
                VideoResolution = encodingOption.ResolutionsAvailable?.FirstOrDefault(),
            };
        }
    }
}
