/*
 * Compares what a device reports through its Media1 and Media2 services, covering profiles and
 * video encoder options. StartTest takes one side from the cached device data for the preferred
 * service version, temporarily switches the connection's preferred version to fetch the other side
 * live, and restores it in finally. Profiles and option sets present on one side but not the other
 * are found with Except using FunctionalComparer and stored in Result, which GetData serializes to
 * JSON. Devices lacking either service pass without any comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.NVR.Configurations;
using JALNOBEX.NVR.Types;
using static CameraDiagnostics.TestAttributes.ProfileAttribute;

namespace CameraDiagnostics.Tests.Media
{
    [CameraDiagnostics.TestAttributes.Profile]
    class CompareMedia2ProfilesTest : ITest
    {
        /// <summary>
        /// Pairs an encoder configuration token with its encoding options so both sides can be
        /// compared in the same shape.
        /// </summary>
        public class VidEncOptions
        {
            public string Token { get; set; }
            public EncodingOptions[] Options { get; set; }
        }

        public string Name => "Compare Media1.2 Media2 Profiles";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public object Result { get; private set; }

        /// <summary>
        /// Adapts a lambda to IEqualityComparer so that LINQ Except can use custom equality.
        /// </summary>
        public class FunctionalComparer<T> : IEqualityComparer<T>
        {
            private Func<T, T, bool> comparer;

            public FunctionalComparer(Func<T, T, bool> comparer)
            {
                this.comparer = comparer;
            }

            public static FunctionalComparer<T> Create(Func<T, T, bool> comparer)
            {
                return new FunctionalComparer<T>(comparer);
            }

            public bool Equals(T x, T y)
            {
                return comparer(x, y);
            }

            public int GetHashCode(T obj)
            {
                // A constant hash puts every item in one bucket, so Except decides matches with
                // the lambda alone, comparing each item against every kept one.
                return 0;
            }
        }

        /// <summary>
        /// Queries whatever service version is preferred at call time, with one options request per
        /// encoder configuration, so it must run after StartTest switches the version.
        /// </summary>
        private async Task<VidEncOptions[]> GetVidOptions(Device device, OnvifDeviceData devData)
        {
            var provider = device.deviceHandler.DeviceProvider;
            var videoEncoders = await provider.GetVideoEncoderConfigurations(null);
            var VidOptions = new List<VidEncOptions>();
            foreach (var enc in videoEncoders)
            {
                var encOptions = await provider.GetVideoEncoderConfigurationOptions(enc.Token, null);
                VidOptions.Add(new VidEncOptions() { Token = enc.Token, Options = encOptions.Options });
            }
            return VidOptions.ToArray();
        }

        /// <summary>
        /// True when both arrays contain the same set of Encoding values; other fields and repeats
        /// are ignored, so {H264, H264} matches {H264}.
        /// </summary>
        private bool CompareOptions(EncodingOptions[] A, EncodingOptions[] B)
        {
            foreach (var optA in A)
            {
                if (B.FirstOrDefault(o => o.Encoding == optA.Encoding) == null)
                {
                    return false;
                }
            }
            foreach (var optB in B)
            {
                if (A.FirstOrDefault(o => o.Encoding == optB.Encoding) == null)
                {
                    return false;
                }
            }
            return true;
        }

        public async Task<bool> StartTest(Device device)
        {
            // Saved so the finally block can put the connection back to its original preferred
            // version.
            var prefVersio = device.connectionData.PreferredServiceVersion;
            try
            {
                Profile[] ProfilesInT = null;
                Profile[] ProfilesInS = null;
                VidEncOptions[] VidOptionsInT = null;
                VidEncOptions[] VidOptionsInS = null;

                var provider = device.deviceHandler.DeviceProvider;
                if (!provider.SuportedServices.Versions.Contains(ServiceVersion.Media1) ||
                    !provider.SuportedServices.Versions.Contains(ServiceVersion.Media2))
                {
                    // Device that have one version of media don't need check
                    return true;
                }

                var devData = await device.LoadDeviceData();
                // S holds Media1 data and T holds Media2; the cached data belongs to the preferred
                // version, so the other side is fetched after the switch.
                if (prefVersio == ServiceVersion.Media1)
                {
                    ProfilesInS = devData.Profiles;
                    VidOptionsInS = devData.VideoEncoderOptions.Select(o => new VidEncOptions()
                    { Token = o.Key, Options = o.Value.Options }).ToArray();
                    device.connectionData.PreferredServiceVersion = ServiceVersion.Media2;
                    ProfilesInT = await provider.GetProfiles();
                    VidOptionsInT = await GetVidOptions(device, devData);
                }
                else if (prefVersio == ServiceVersion.Media2)
                {
                    ProfilesInT = devData.Profiles;
                    VidOptionsInT = devData.VideoEncoderOptions.Select(o => new VidEncOptions()
                    { Token = o.Key, Options = o.Value.Options }).ToArray();
                    device.connectionData.PreferredServiceVersion = ServiceVersion.Media1;
                    ProfilesInS = await provider.GetProfiles();
                    VidOptionsInS = await GetVidOptions(device, devData);
                }

                // Profiles match when the token and the video encoder configuration token are
                // equal; no other profile fields are compared.
                var comprofile = FunctionalComparer<Profile>.Create((PA, PB) => PA.Token == PB.Token &&
                    PA.VideoEncoderConfiguration?.Token == PB.VideoEncoderConfiguration?.Token);
                var compOptions = FunctionalComparer<VidEncOptions>.Create((OA, OB) => OA.Token == OB.Token && CompareOptions(OA.Options, OB.Options));
                // If the other side is null, this side's whole list counts as present only here.
                var onlyInS = ProfilesInT == null ? ProfilesInS : ProfilesInS?.Except(ProfilesInT, comprofile);
                var onlyInT = ProfilesInS == null ? ProfilesInT : ProfilesInT?.Except(ProfilesInS, comprofile);
                // As for the profiles, OnlyInSOptions holds S entries that are missing from T.
                var OnlyInSOptions = VidOptionsInT == null ? VidOptionsInS : VidOptionsInS?.Except(VidOptionsInT, compOptions);
                var OnlyInTOptions = VidOptionsInS == null ? VidOptionsInT : VidOptionsInT?.Except(VidOptionsInS, compOptions);

                // An anonymous shape with empty arrays where nothing differs, so the JSON has all
                // four lists.
                Result = new
                {
                    Profiles = new
                    {
                        OnlyInT = (onlyInT.Any()) ? onlyInT?.ToArray() : new Profile[] { },
                        OnlyInS = (onlyInS.Any()) ? onlyInS?.ToArray() : new Profile[] { }
                    },
                    VidOptions = new
                    {
                        OnlyInS = (OnlyInSOptions.Any()) ? OnlyInSOptions?.ToArray() : new VidEncOptions[] { },
                        OnlyInT = (OnlyInTOptions.Any()) ? OnlyInTOptions?.ToArray() : new VidEncOptions[] { }
                    }
                };

                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            finally
            {
                // Runs on success, on failure and on the early return, so later tests use the
                // original version.
                device.connectionData.PreferredServiceVersion = prefVersio;
            }
            return Succeeded;
        }

        public string GetData()
        {
            return Result.ToJson();
        }
    }
}
