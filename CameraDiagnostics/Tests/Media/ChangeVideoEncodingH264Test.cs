/*
 * Targets H264. It builds a configuration that keeps the name, auto-start, TTL, token and
 * multicast fields of the profile's current encoder configuration. The stream settings come from
 * the device's H264 option entry.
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
    class ChangeVideoEncodingH264Test : ChangeVideoEncodingBase
    {
        public override string Name => "Change AS Video Encoding To H264 - SetVideoEncoderConfiguration";
        protected override VideoEncodingType Encoding => VideoEncodingType.H264;

        protected override VideoEncoderConfiguration GetNewConfig(Profile profile, VideoEncoderConfiguration oldconfig,
            VideoEncoderConfigurationOptions options)
        {
            // The test fails when the device advertises no H264 entry, or an entry with no
            // compression profiles.
            var encodingOption = options.Options.FirstOrDefault(i => i.Encoding == Encoding);
            if (encodingOption is null)
                throw new Exception($"profile [{profile.Name}] don't have {Encoding} option");
            if (encodingOption.Profiles.Length == 0)
                throw new Exception($"no {Encoding} encoding Profiles found");

            // The first listed compression profile is used, stored as its integer value.
            var compressionProfile = encodingOption.Profiles.First();
            // Quality and bitrate take each range's maximum and fall back to the current values
            // when a range is absent. FPS is the highest listed frame rate, or 30 when the list is
            // empty; for example [10, 25, 30] gives 30. GOP size is the maximum length or 30, and
            // the resolution is the first one listed, or null when none is given.
            return new VideoEncoderConfiguration
            {
                Name = oldconfig.Name,
                AutoStart = oldconfig.AutoStart,
                TTL = oldconfig.TTL,
                Token = oldconfig.Token,
                MulticastAddress = oldconfig.MulticastAddress,
                MulticastPort = oldconfig.MulticastPort,
                CompressionProfile = (int)compressionProfile,
                VideoEncoding = Encoding,
                Quality = encodingOption.QualityRange?.Max ?? oldconfig.Quality,
                Bitrate = encodingOption.BitrateRange?.Max ?? oldconfig.Bitrate,
                FPS = (int)(encodingOption.FrameRates.Length == 0 ? 30 : encodingOption.FrameRates.Max()),
                GopSize = encodingOption.GovLengthRange?.Max ?? 30,
                VideoResolution = encodingOption.ResolutionsAvailable
                    ?.FirstOrDefault(),
            };
        }
    }
}
