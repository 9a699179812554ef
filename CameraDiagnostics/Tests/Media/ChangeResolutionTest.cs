/*
 * Checks that a device accepts a new resolution on one video encoder configuration and reports it
 * back, and then puts the previous resolution back. StartTest loads the device data and picks a
 * profile. It reads the encoder options for that profile's current encoding and takes the first
 * listed resolution that differs from the current one. It sets that resolution, reads the
 * configuration back and compares height and width. Any failure becomes a message in Error and a
 * false result, and GetData serializes the resolution that was tried.
 */
using System;
using System.Text;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.Types;
using  CameraDiagnostics.TestAttributes;

namespace CameraDiagnostics.Tests.Media
{
    [Video]
    class ChangeResolutionTest : ITest
    {
        public string Name => "Change Resolution - SetVideoEncoderConfiguration";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }

        /// <summary>
        /// Holds the candidate chosen in StartTest, whether or not the device then accepted it; it
        /// is set to null when the options list no resolution that differs.
        /// </summary>
        public VideoResolution NewResolution { get; private set; }
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var deviceData = await device.LoadDeviceData();
                // Profiles flagged AsProfile that carry an encoder configuration are preferred.
                var profiles = deviceData.Profiles
                    .Where(x => x.AsProfile && !(x.VideoEncoderConfiguration is null)).ToArray();
                if (deviceData.VideoSorces is null)
                    throw new Exception("Error device don't have video sources");
                var profile = profiles.FirstOrDefault();

                // With no such profile, any profile with an encoder configuration is taken, so the
                // AsProfile flag is a preference rather than a requirement.
                if (profile is null)
                    profile = deviceData.Profiles
                        .FirstOrDefault(x => !(x.VideoEncoderConfiguration is null));

                if(profile is null)
                    throw new Exception("Error no profile with VideoEncoderConfiguration != null");

                // Saved before the configuration object is changed in place below, so the finally
                // block can put the original back.
                var oldResolution = profile.VideoEncoderConfiguration.VideoResolution;
                var options = await device.deviceHandler.DeviceProvider.GetVideoEncoderConfigurationOptions(profile.VideoEncoderConfiguration.Token, null);
                VideoResolution[] resolutionsAvailable;
                // Only the option entry matching the profile's current encoding is used. An
                // encoding other than JPEG, H264 or H265 throws and ends as a failed test. When
                // the device lists no entry for the encoding, the array stays null and the next
                // step yields null.
                switch (profile.VideoEncoderConfiguration.VideoEncoding)
                {
                    case VideoEncodingType.JPEG:
                        resolutionsAvailable = options.Options
                            .FirstOrDefault(i => i.Encoding == VideoEncodingType.JPEG)?.ResolutionsAvailable;
                        break;
                    case VideoEncodingType.H264:
                        resolutionsAvailable = options.Options
                            .FirstOrDefault(i => i.Encoding == VideoEncodingType.H264)?.ResolutionsAvailable;
                        break;
                    case VideoEncodingType.H265:
                        resolutionsAvailable = options.Options
                            .FirstOrDefault(i => i.Encoding == VideoEncodingType.H265)?.ResolutionsAvailable;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Takes the first resolution that differs in height or width. Example: a current
                // 1920x1080 with available [1920x1080, 1280x720] picks 1280x720, while a list
                // holding only 1920x1080 gives null.
                NewResolution = resolutionsAvailable?.FirstOrDefault(x =>
                    x.Height != profile.VideoEncoderConfiguration.VideoResolution.Height ||
                    x.Width != profile.VideoEncoderConfiguration.VideoResolution.Width);

                if(NewResolution == null)
                    throw new Exception("Error no different resolution");


                // This changes the profile's own configuration object, and that object is what
                // gets sent.
                profile.VideoEncoderConfiguration.VideoResolution = NewResolution;
                try
                {
                    await device.deviceHandler.DeviceProvider.SetVideoEncoderConfiguration(profile.VideoEncoderConfiguration);

                    var newconfig = await device.deviceHandler.DeviceProvider.GetVideoEncoderConfiguration(profile.VideoEncoderConfiguration.Token);
                    // Compares against a fresh read from the device, not against the local object.
                    if (newconfig.VideoResolution.Height != NewResolution.Height ||
                        newconfig.VideoResolution.Width != NewResolution.Width)
                        throw new Exception("Error the device didn't update the new resolution");
                }
                finally
                {
                    // Restore runs whether or not the set and read-back steps succeed.
                    profile.VideoEncoderConfiguration.VideoResolution = oldResolution;
                    await device.deviceHandler.DeviceProvider.SetVideoEncoderConfiguration(profile.VideoEncoderConfiguration);
                }

                Succeeded = true;
            }
            catch (Exception e)
            {
                // The new exception text is placed in front of any Error left from an earlier run.
                Error = $"{e.Message} {Error}";
                Succeeded = false;
            }

            return Succeeded;
        }

        public string GetData() => NewResolution.ToJson();
    }
}
