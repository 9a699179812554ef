/*
 * Checks that each video and audio source of a device is covered by at least one AS profile. A
 * profile covers a source when the source token in its video or audio source configuration
 * matches. The AS profiles are collected into ASProfiles for GetData. Success is assumed at the
 * start and cleared for each uncovered source, with one message per missing source added to Error.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;

namespace CameraDiagnostics.Tests.Media
{
    [Profile]
    public class CreateAsProfilesTest : ITest
    {
        public string Name => "Get AS Profiles";
        public bool Succeeded { get; private set; }
        public bool Mandatory => true;
        public string Error { get; private set; }

        public JALNOBEX.NVR.Types.Profile[] ASProfiles { get; private set; }
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var deviceData = await device.LoadDeviceData();
                // Succeeded is set true before the checks, so an uncovered source only has to turn
                // it off.
                Succeeded = true;
                ASProfiles = deviceData.Profiles.Where(x => x.AsProfile).ToArray();
                if (deviceData.VideoSorces != null)
                {
                    foreach (var video in deviceData.VideoSorces)
                    {
                        if (!ASProfiles.Where(x => x.VideoSourceConfiguration?.SourceToken == video.Token).Any())
                        {
                            Succeeded = false;
                            // Each new message goes in front of the earlier Error text. With
                            // uncovered sources A then B, the text reads B's message, then A's,
                            // then whatever Error held before.
                            Error = $"Didn't create any profile for video source {video.Token}, {Error}";
                        }
                    }
                }
                if (deviceData.AudioSorces != null)
                {
                    foreach (var audio in deviceData.AudioSorces)
                    {
                        if (!ASProfiles.Where(x => x.AudioSourceConfiguration?.SourceToken == audio.Token).Any())
                        {
                            Succeeded = false;
                            Error = $"Didn't create profile for audio source {audio.Token}, {Error}";
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception message is placed before any messages gathered so far, so those are
                // kept.
                Error = $"{e.Message} {Error}";
                Succeeded = false;
            }
            return Succeeded;
        }

        public string GetData()
        {
            return ASProfiles.ToJson();
        }
    }
}
