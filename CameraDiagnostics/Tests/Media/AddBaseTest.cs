/*
 * Tests whether a configuration of type T can be added to a media profile on a device. StartTest
 * loads the device data and, when the device reports a profile limit above its current profile
 * count, creates a temporary profile; otherwise it uses the first profile not marked Fixed. The
 * subclass then chooses a configuration in GetCompatibleConfig and applies it in
 * AddCompatibleConfig. Any exception fails the test with its message in Error, and a profile the
 * test created is deleted in the finally block, with errors from the delete ignored.
 */
using System;
using System.Threading.Tasks;
using JALNOBEX.NVR.Types;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.Gateway.Providers.Contract;
using System.Linq;

namespace CameraDiagnostics.Tests.Media
{

    [CameraDiagnostics.TestAttributes.Profile]
    public abstract class AddBaseTest<T> :  ITest
    {
        /// <summary>
        /// Set at the start of StartTest so the subclass overrides can reach the device provider.
        /// </summary>
        protected Device device;
        private Profile profile;
        private bool deleteProfile = false;

        public abstract string Name { get; }
        public bool Succeeded { get; protected set; }
        public bool Mandatory => false;

        public string Error { get; protected set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                this.device = device;
                var data = await device.LoadDeviceData();

                if (data.MediaCapabilities?.MaximumNumberOfProfiles != null &&
                    data.MediaCapabilities.MaximumNumberOfProfiles > data.Profiles.Length)
                {
                    try
                    {
                        profile = await device.deviceHandler.DeviceProvider.CreateProfile("AddConfigTest", null);
                        // Set only after creation succeeds, so the cleanup deletes only a profile
                        // this test created and never one the device already had.
                        deleteProfile = true;
                    }
                    catch (Exception e)
                    {
                    }
                }

                // Reached with no profile when no limit was reported, when the limit was already
                // reached, or when creation threw.
                if (profile == null)
                {
                    profile = data.Profiles.FirstOrDefault(x => !x.Fixed);
                    if (profile == null)
                        throw new Exception("All profiles are fix");
                }

                var compConfig = await GetCompatibleConfig(profile);
                if (compConfig == null)
                    throw new Exception("Device didn't return CompatibleConfigurations or one that different from the currently configured to profile");

                await AddCompatibleConfig(profile, compConfig);
                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = $"{e.Message} {Error}";
                Succeeded = false;
            }
            finally
            {
                try
                {
                    if (deleteProfile && profile != null)
                        await device.deviceHandler.DeviceProvider.DeleteProfile(profile.Token);
                }
                catch (Exception e) { }
            }
            return Succeeded;
        }

        public string GetData()
        {
            return null;
        }

        protected abstract Task<T> GetCompatibleConfig(Profile profile);

        protected abstract Task AddCompatibleConfig(Profile profile, T compatibleConfig);

    }
}
