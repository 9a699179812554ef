/*
 * Value type grouping absolute and continuous move options with a default timeout string; being a
 * struct, assignments copy it rather than share it.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.NVR.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public struct PtzMoveOptions
    {
        [DataMember]
        public PtzAbsoluteMoveOptions PtzAbsoluteMoveOptions { get; set; }
        [DataMember]
        public PtzContinuesMoveOptions PtzContinuesMoveOptions { get; set; }
        [DataMember]
        public string DefaultPTZTimeout { get; set; }
    }
}
