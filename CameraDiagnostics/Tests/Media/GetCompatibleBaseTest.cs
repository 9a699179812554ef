/*
 * Base for the tests that ask a device which configurations are compatible with each media
 * profile. StartTest stores the device, loads its data and calls the subclass's
 * GetCompatibleConfigurations once per profile token. It keeps a ProfileConfiguration only for
 * profiles that got a non-empty answer. The test succeeds only when at least one profile has a
 * compatible configuration. Any exception, including the two it throws itself, ends the run with
 * its message in Error and Succeeded false. GetData serializes the collected pairs to JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    [Profile]
    internal abstract class GetCompatibleBaseTest<T> : ITest
    {
        /// <summary>
        /// Assigned at the start of StartTest, before any subclass call, because the
        /// GetCompatibleConfigurations implementations reach the device through it.
        /// </summary>
        protected Device device;
        public abstract string Name { get; }
        protected abstract Task<T[]> GetCompatibleConfigurations(string profileToken);

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public ProfileConfiguration[] Configurations { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                this.device = device;
                var deviceData = await device.LoadDeviceData();
                var profiles = deviceData.Profiles;
                if (profiles == null)
                {
                    throw new Exception("Device didn't return any profiles");
                }

                var configurations = new List<ProfileConfiguration>();
                foreach (var profile in profiles)
                {
                    var profileConfiguration = await GetCompatibleConfigurations(profile.Token);
                    if (profileConfiguration != null && profileConfiguration.Any())
                    {
                        configurations.Add(new ProfileConfiguration()
                        {
                            ProfileToken = profile.Token,
                            ConfigurationTokens = profileConfiguration
                        });
                    }
                }

                if (configurations.Any() == false)
                {
                    throw new Exception("Device didn't return any compatible config");
                }

                // Assigned only on success, so after a failed run Configurations keeps whatever it
                // held before the run.
                this.Configurations = configurations.ToArray();
                this.Succeeded = true;

            }
            catch (Exception ex)
            {
                this.Error = ex.Message;
            }
            return this.Succeeded;
        }

        public string GetData()
        {
            return Configurations.ToJson();
        }

        public class ProfileConfiguration
        {
            public string ProfileToken { get; set; }

            public T[] ConfigurationTokens { get; set; }
        }
    }
}
