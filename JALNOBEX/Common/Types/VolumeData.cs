using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// VolumeData class.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/VolumeData")]
    public class VolumeData
    {
        /// <summary>
        /// Gets or sets the total volume's size.
        /// </summary>
        /// <value>
        /// The total volume's size.
        /// </value>
        [DataMember]
        [RequestIgnore]
        public long TotalSize { get; set; }

        /// <summary>
        /// Gets or sets the volume's free space.
        /// </summary>
        /// <value>
        /// The volume's free space.
        /// </value>
        [DataMember]
        [RequestIgnore]
        public long TotalFreeSize { get; set; }
    }
}
