using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Reply to a device approval, identifying the approved device only by its MAC address.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(WebApiConverter))]
    public class ApproveDeviceResponse
    {
        /// <summary>
        /// Gets or sets the mac address of the device.
        /// </summary>
        [DataMember]
        public string MacAddress { get; set; }
    }
}
