/*
 * Runs the shared check for tests that switch the video encoder of every AS-flagged profile to one
 * encoding and then restore it. For each profile, StartTest fetches the encoder options and asks
 * the subclass's GetNewConfig for a replacement configuration. It sends that configuration, reads
 * it back, checks its encoding against Encoding, and then resends the original. The first failure
 * stops the loop and its message becomes Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.NVR.Configurations.Config;
using JALNOBEX.NVR.Types;
using  CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Types.Options;

namespace CameraDiagnostics.Tests.Media
{
    [Video]
    abstract class ChangeVideoEncodingBase : ITest
    {
        public abstract string Name { get; }
        /// <summary>
        /// The encoding that each subclass targets; the configuration read back must report this
        /// value.
        /// </summary>
        protected abstract VideoEncodingType Encoding { get; }
        public bool Succeeded { get; protected set; }
        public bool Mandatory => true;
        public string Error { get; protected set; }

        /// <summary>
        /// Collects the configurations built during the latest run, including one the device then
        /// rejected; GetData serializes this list.
        /// </summary>
        public List<VideoEncoderConfiguration> NewEncodingConfigList { get; private set; } = new List<VideoEncoderConfiguration>();

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var deviceData = await device.LoadDeviceData();
                var profiles = deviceData.Profiles
                    .Where(x => x.AsProfile && !(x.VideoEncoderConfiguration is null)).ToArray();
                if (deviceData.VideoSorces is null)
                    throw new Exception("Error device don't have video sources");
                // Cleared so that repeated runs report only the latest attempt.
                NewEncodingConfigList.Clear();
                // With no matching profiles the loop does nothing and the test succeeds.
                foreach (var profile in profiles)
                {
                    // GetNewConfig builds a separate object, so this reference still holds the
                    // device's prior settings for the restore.
                    var oldconfig = profile.VideoEncoderConfiguration;
                    var options =
                        await device.deviceHandler.DeviceProvider.GetVideoEncoderConfigurationOptions(profile.VideoEncoderConfiguration.Token, null);

                    // If GetNewConfig throws, the profile is not added to the list and nothing is
                    // sent for it.
                    var newconfig = GetNewConfig(profile, oldconfig, options);
                    NewEncodingConfigList.Add(newconfig);

                    try
                    {
                        await device.deviceHandler.DeviceProvider.SetVideoEncoderConfiguration(newconfig);
                        var updatedconfig = await device.deviceHandler.DeviceProvider.GetVideoEncoderConfiguration(profile.VideoEncoderConfiguration.Token);
                        if (updatedconfig.VideoEncoding != Encoding)
                            throw new Exception($"Error the device fail to update {profile.VideoEncoderConfiguration.Token} the new encoding");
                    }
                    finally
                    {
                        // The current profile is restored even if a step throws; later profiles
                        // are skipped and profiles already processed stay restored.
                        await device.deviceHandler.DeviceProvider.SetVideoEncoderConfiguration(oldconfig);
                    }
                }

                Succeeded = true;
            }
            catch (Exception e)
            {
                Succeeded = false;
                Error = e.Message;
            }

            return Succeeded;
        }

        public string GetData() => NewEncodingConfigList.ToArray().ToJson();

        protected abstract VideoEncoderConfiguration GetNewConfig(Profile profile, VideoEncoderConfiguration oldconfig, VideoEncoderConfigurationOptions options);
    }
}
