/*
 * Checks that the audio AS profiles (the named audio profile or mix profiles) cover the device's
 * audio sources. It counts how many sources have at least one matching profile by source token. No
 * sources, or no covered source, fails without an Error message. Some but not all covered passes
 * with a partial-configuration note, and all covered passes with Error null.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media.Profiles
{
    [Profile]
    public class CreateAudioProfilesTest : ITest
    {
        public string Name => "Create Audio Profiles";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }
        public JALNOBEX.NVR.Types.Profile[] ASAudioProfiles { get; private set; }
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                // Error is reset at the start so a rerun does not keep an earlier note.
                Error = null;
                var deviceData = await device.LoadDeviceData();
                Succeeded = true;
                ASAudioProfiles = deviceData.Profiles.Where(x => x.AsProfile && (x.Name ==  Constants.JALNOBEX_Audio1 || x.MixProfile)).ToArray();
                if(deviceData.AudioSorces != null && deviceData.AudioSorces.Any()) 
                {
                    var cnt = 0;
                    foreach (var audio in deviceData.AudioSorces)
                    {
                        // A source counts once however many profiles match it, so cnt never
                        // exceeds the number of sources.
                        if(ASAudioProfiles.Where(x => x.AudioSourceConfiguration?.SourceToken == audio.Token).Any())
                        {
                            cnt++;
                        }
                    }
                    if(cnt == 0)
                    {
                        Succeeded = false;
                        return false;
                    }
                    // For example, 3 sources with 2 covered gives cnt 2, which is less than 3, so
                    // the test succeeds with the partial note.
                    if(cnt < deviceData.AudioSorces.Length)
                    {
                        Succeeded = true;
                        Error = "Partial configuration – see configured channels below";
                    }
                }
                else
                {
                    Succeeded = false;
                    return false;
                }
            }
            catch (Exception e)
            {
                // The exception message comes first, followed by any Error text already set in
                // this run.
                Error = $"{e.Message} {Error}";
                Succeeded = false;
            }
            return Succeeded;
        }

        public string GetData()
        {
            return ASAudioProfiles.ToJson();
        }
    }
}
