/*
 * Decides whether a device supports audio. It requires at least one audio source and at least one
 * AS profile that is either the named audio profile or a mix profile and carries both audio
 * encoder and audio source configurations. A failed check throws, and the catch stores the message
 * in Error with Succeeded left false.
 */
using CameraDiagnostics.TestAttributes;
using System;
using System.Linq;
using System.Threading.Tasks;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Media.Audio
{
    [Audio]
    public class AudioSupportedTest : ITest
    {
        public string Name => "Audio Supported";
        public bool Succeeded { get; private set; }
        public bool Mandatory => false;
        public string Error { get; private set; }
        public Profile AudioProfile { get; private set; }
        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var deviceData = await device.LoadDeviceData();
                // A null source list and an empty one fail with the same message.
                if (deviceData.AudioSorces == null || !deviceData.AudioSorces.Any())
                    throw new Exception("AudioSupported failed devie didn't return any sources");

                // A profile needs both configurations, so one with an encoder but no source
                // configuration does not count.
                if (!deviceData.Profiles.Any(x => x.AsProfile
                         && (x.Name == Constants.JALNOBEX_Audio1 || x.MixProfile)
                         && x.AudioEncoderConfiguration != null && x.AudioSourceConfiguration != null))
                    throw new Exception("AudioSupported failed devie didn't support audio profile");

                Succeeded = true;
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
            return Succeeded;
        }

        public string GetData()
        {
            return AudioProfile.ToJson();
        }
    }
}
