/*
 * Checks video coverage: the profiles considered are AS profiles named as either video profile
 * constant. A video source counts as covered when one of them references its token through the
 * video source configuration. The test returns false with no Error when the device has no video
 * sources or none is covered. Partial coverage still succeeds with a note in Error, and
 * ASVideoProfiles feeds GetData.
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
    public class CreateVideoProfilesTest : ITest
    {
        public string Name => "Create Video Profiles";
        public bool Succeeded { get; private set; }
        public bool Mandatory => true;
        public string Error { get; private set; }

        public JALNOBEX.NVR.Types.Profile[] ASVideoProfiles { get;private set; }
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                // Error is cleared first so the partial note or exception text reflects this run
                // only.
                Error = null;
                var deviceData = await device.LoadDeviceData();
                Succeeded = true;
                ASVideoProfiles = deviceData.Profiles.Where(x => x.AsProfile && (x.Name == Constants.JALNOBEX_Video1 || x.Name == Constants.JALNOBEX_Video2)).ToArray();
                if (deviceData.VideoSorces != null && deviceData.VideoSorces.Any())
                {
                    var cnt = 0;
                    foreach (var video in deviceData.VideoSorces)
                    {
                        // Each source is counted at most once, whether one or both named profiles
                        // reference it.
                        if (ASVideoProfiles.Where(x => x.VideoSourceConfiguration?.SourceToken == video.Token).Any())
                        {
                            cnt++;
                        }
                    }
                    if(cnt == 0)
                    {
                        Succeeded = false;
                        return false;
                    }
                    // For example, 2 sources with 1 covered gives cnt 1, which is less than 2, so
                    // the test succeeds with the note. With 2 covered, Error stays null.
                    if(cnt < deviceData.VideoSorces.Length)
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
                Error = $"{e.Message} {Error}";
                Succeeded = false;
            }
            return Succeeded;
        }

        public string GetData()
        {
            // Serializes the filtered profiles, or null if StartTest has not run or threw before
            // filtering.
            return ASVideoProfiles.ToJson();
        }
    }
}
