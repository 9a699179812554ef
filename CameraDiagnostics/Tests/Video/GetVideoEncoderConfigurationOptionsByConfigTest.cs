/*
 * Asks the device for every video encoder configuration, then requests encoder options for each
 * configuration by its token. It collects the answers that carry a non-null Options list, each
 * paired with its token. The test passes when at least one configuration yields options. A missing
 * or empty configuration list, or any device call that throws, fails it with the message in Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CameraDiagnostics.TestAttributes;
using JALNOBEX.Common.Extentions;
using JALNOBEX.Common.Types.Options;
using JALNOBEX.NVR.Types;

namespace CameraDiagnostics.Tests.Video
{
    [Video]
    internal class GetVideoEncoderConfigurationOptionsByConfigTest : ITest
    {
        public string Name => "Get Compatible Video Encoder Configuration Options (By Config Token)";

        public bool Succeeded { get; private set; }

        public bool Mandatory => false;

        public string Error { get; private set; }

        public OptionsAndConfigs[] Options { get; private set; }

        public async Task<bool> StartTest(Device device)
        {
            try
            {
                var configurations = await device.deviceHandler.DeviceProvider.GetVideoEncoderConfigurations();
                if (configurations == null || configurations.Any() == false)
                {
                    throw new Exception($"Error device didn't return any video encoder configuration");
                }

                List<OptionsAndConfigs> list = new List<OptionsAndConfigs>();
                foreach (var config in configurations)
                {
                    // Only the configuration token is supplied; the second argument stays null.
                    var options = await device.deviceHandler.DeviceProvider.GetVideoEncoderConfigurationOptions(config.Token, null);
                    if (options != null && options.Options != null)
                    {
                        list.Add(new OptionsAndConfigs()
                        {
                            ConfigurationToken = config.Token,
                            Options = options
                        });
                    }
                }
                // With three configurations where one returns null options, the list holds two
                // entries and the test passes. Options is assigned even when the list is empty.
                if(list.Any())
                {
                    this.Succeeded = true;
                }
                this.Options = list.ToArray();
            }
            catch (Exception ex)
            {
                this.Error = ex.Message;
            }
            return Succeeded;
        }

        public string GetData()
        {
            return this.Options.ToJson();
        }

        /// <summary>
        /// Pairs a configuration token with the options the device returned for it, in the form
        /// GetData serializes.
        /// </summary>
        public class OptionsAndConfigs
        {
            public string ConfigurationToken { get; set; }

            public VideoEncoderConfigurationOptions Options { get; set; }
        }
    }
}
