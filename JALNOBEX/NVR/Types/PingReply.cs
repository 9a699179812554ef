/*
 * Pairs a ping result status from System.Net.NetworkInformation with the address string it refers
 * to.
 */
using System.Net.NetworkInformation;
using System.Runtime.Serialization;

namespace JALNOBEX.NVR.Types
{
    [DataContract]
    public class PingReply
    {
        [DataMember]
        public IPStatus Status { get; set; }
        [DataMember]
        public string IP { get; set; }
    }
}
