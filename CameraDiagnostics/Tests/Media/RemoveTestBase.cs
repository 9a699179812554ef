/*
 * Runs the shared check for whether a configuration can be detached from a media profile.
 * StartTest loads the device data, lets the subclass pick a non-fixed profile and read the
 * configuration token, removes the configuration, and then tries to reattach the same token. The
 * device is stored in a field before any abstract member runs, so overrides can reach the device
 * provider through it. Each step's failure becomes the test's Error text.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media
{
    [Profile]
    abstract class RemoveTestBase : ITest
    {
        protected Device device;
        public abstract string Name { get; }

        public bool Succeeded { get; protected set; }

        public bool Mandatory => false;

        public string Error { get; protected set; }

        protected abstract Task AddCompatibleConfig(Profile profile, string compatibleConfig);

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                this.device = device;
                var data = await device.LoadDeviceData();

                // Fixed profiles are filtered out. If Profiles is null, null is passed on, and the
                // overrides return null for it.
                var profile = GetSelectedProfile(data.Profiles?.Where(x=>!x.Fixed).ToArray());
                if (profile == null)
                    throw new Exception("Didn't find profile with config that can be removed");

                var compatibleConfig = GetConfigToken(profile);
                // Checked before removing, because without the token the configuration could not
                // be re-added afterwards.
                if (string.IsNullOrEmpty(compatibleConfig))
                    throw new Exception("Didn't find config to be removed");

                await RemoveCompatibleConfig(profile);
                // Set before the re-add, so a failed restore, which is swallowed below, does not
                // turn a successful removal into a failure.
                Succeeded = true;
                try
                {
                    await AddCompatibleConfig(profile, compatibleConfig);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception e)
            {
                // Prepends this message to any Error text already present.
                Error = $"{e.Message} {Error}";
                Succeeded = false;
            }

            return Succeeded;
        }

        protected abstract Profile GetSelectedProfile(Profile[] profiles);

        protected abstract Task RemoveCompatibleConfig(Profile profile);

        protected abstract string GetConfigToken(Profile profile);

        public string GetData()
        {
            return null;
        }
    }
}
