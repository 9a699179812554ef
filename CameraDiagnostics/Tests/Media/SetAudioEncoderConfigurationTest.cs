/*
 * Changes the first audio encoder configuration to a setting the device itself advertises as an
 * option, reads it back to confirm the change, and then writes the original back. It fails when
 * the device has no configurations, has no options for that token, or offers nothing that differs
 * from the current encoding, bit rate or sample rate. The attempted configuration is exposed
 * through NewConfig and GetData.
 */
using System;
using System.Linq;
using JALNOBEX.Common.Extentions;
using JALNOBEX.NVR.Types;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;

namespace CameraDiagnostics.Tests.Media
{
    [Audio]
    class SetAudioEncoderConfigurationTest : ITest
    {
        public string Name => "Set Audio Encoder Configuration";
        public bool Succeeded { get; private set; }
        public bool Mandatory => true;
        public string Error { get; private set; }
        public AudioEncoderConfiguration NewConfig { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var data = await device.LoadDeviceData();
                if (data.AudioEncoderConfigurations == null || !data.AudioEncoderConfigurations.Any())
                    throw new Exception("Device don't have any AudioEncoderConfigurations");

                // Only the first configuration is tested, and its token is the key used to look up
                // the options.
                var config = data.AudioEncoderConfigurations.First();
                if (data.AudioEncoderOptions == null || !data.AudioEncoderOptions.ContainsKey(config.Token))
                    throw new Exception($"Device did't return any options for audio encoder config token:{config.Token}");

                // An option qualifies if it uses another encoding or lists any bit rate or sample
                // rate different from the current one. For each option the first differing value
                // is taken, or 0 when the list is missing or has no differing value. Example: the
                // current setting is 64 bit rate at 16000, and an option of the same encoding has
                // bit rates [64, 128] and sample rates [16000]. It yields BitRate 128 and
                // SampleRate 0.
                var options = data.AudioEncoderOptions[config.Token].Options
                    .Where(en => en.EncodingType != config.AudioEncoding ||
                                    en.BitRateList != null && en.BitRateList.Any(x => x != config.BitRate) ||
                                    en.SampleRateList != null && en.SampleRateList.Any(y => y != config.SampleRate))
                    .Select(en => new
                        {
                            Encoding = en.EncodingType,
                            SampleRate = en.SampleRateList?.FirstOrDefault(y => y != config.SampleRate) ?? 0,
                            BitRate = en.BitRateList?.FirstOrDefault(x => x != config.BitRate) ?? 0
                        });
                    
                if(!options.Any())
                    throw new Exception("No diffrent options from the current settings");

                var selectedOption = options.First();
                // A value of 0 falls back to the current setting, so the example above keeps
                // 16000. Every other field, including Token, is copied from the original so that
                // only the chosen settings change.
                NewConfig = new AudioEncoderConfiguration()
                {
                    Name = config.Name,
                    AudioEncoding = selectedOption.Encoding,
                    BitRate = selectedOption.BitRate == 0 ? config.BitRate : selectedOption.BitRate,
                    MulticastAddress = config.MulticastAddress,
                    AutoStart = config.AutoStart,
                    MulticastPort = config.MulticastPort,
                    SampleRate = selectedOption.SampleRate == 0 ? config.SampleRate : selectedOption.SampleRate,
                    TTL = config.TTL,
                    Token = config.Token
                };

                // This overwrites the live configuration, and the finally block below is what
                // undoes it.
                await device.deviceHandler.DeviceProvider.SetAudioEncoderConfiguration(NewConfig);
                try
                {
                    var newConfig = await device.deviceHandler.DeviceProvider.GetAudioEncoderConfiguration(NewConfig.Token);
                    // Only encoding, bit rate and sample rate are compared. A null reply fails the
                    // first comparison, which then short-circuits the rest.
                    if (newConfig?.AudioEncoding == NewConfig.AudioEncoding && 
                        newConfig?.BitRate == NewConfig.BitRate && 
                        newConfig.SampleRate == NewConfig.SampleRate)
                        Succeeded = true;
                    else
                        throw new Exception("Device didn't update new config");
                }
                finally
                {
                    // The original is restored whether or not the update was verified.
                    await device.deviceHandler.DeviceProvider.SetAudioEncoderConfiguration(config);
                }
            }
            catch (Exception e)
            {
                // A failed restore in the finally block also lands here, so it resets Succeeded to
                // false even after a verified update.
                Error = $"{e.Message} {Error}";
                Succeeded = false;
            }

            return Succeeded;
        }

        public string GetData()
        {
            return NewConfig.ToJson();
        }
    }
}
