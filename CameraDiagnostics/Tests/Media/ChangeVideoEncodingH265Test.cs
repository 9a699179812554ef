/*
 * Targets H265. It copies the identity and multicast fields from the profile's current encoder
 * configuration and takes the stream settings from the device's H265 option entry.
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
    class ChangeVideoEncodingH265Test : ChangeVideoEncodingBase
    {
        public override string Name => "Change AS Video Encoding To H265 - SetVideoEncoderConfiguration";
        protected override VideoEncodingType Encoding => VideoEncodingType.H265;

        protected override VideoEncoderConfiguration GetNewConfig(Profile profile, VideoEncoderConfiguration oldconfig,
            VideoEncoderConfigurationOptions options)
        {
            // The test fails when the device advertises no H265 entry, or an entry whose
            // compression profile list is empty.
            var encodingOption = options.Options.FirstOrDefault(i => i.Encoding == Encoding);
            if (encodingOption is null)
                throw new Exception($"profile [{profile.Name}] don't have {Encoding} option");
            if (encodingOption.Profiles.Length == 0)
                throw new Exception($"no {Encoding} encoding Profiles found");

            // The first listed compression profile is used, stored as its integer value.
            var compressionProfile = encodingOption.Profiles.First();
            // Quality and bitrate use the range maximum, or the current value when the range is
            // missing. FPS is the largest listed rate, or 30 for an empty list; for example [15,
            // 20] gives 20. GOP size is the maximum length or 30, and the resolution is the first
            // listed, or null when there is none.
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
