using Newtonsoft.Json;
using System;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.NVR.Types.Options
{
    /// <summary>
    /// Relay output options serialized through WebApiConverter: allowed modes, delay times, a
    /// discrete flag, and a relay token and a relay Guid.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public class RelayOutputOptions
    {
        public DigitalIOMode[] Modes { get; set; }
        public TimeSpan[] DelayTimes { get; set; }
        public bool Discrete { get; set; }

        //OnVif
        [RequestIgnore]
        [ResponseIgnore]
        public string RelayToken { get; set; }

        //JALNOBEX
        public Guid RelayId { get; set; }

    }
}
