using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.NVR.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class IOSettings
    {
        [DataMember]
        public DigitalIOMode Mode { get; set; }

        [DataMember]
        public TimeSpan Delay { get; set; } // Delay for IO operation

        [DataMember]
        public IOIdleState IdleState { get; set; } // Idle (normal) state -> None, Closed, Open
    }
}
