/*
 * Links a set of credentials to a vendor name under an Id, as a data contract that also serializes
 * through WebApiConverter.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/" + nameof(VendorCredentials))]
    [JsonConverter(typeof(WebApiConverter))]
    public class VendorCredentials
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Vendor { get; set; }

        [DataMember]
        public Credentials Credentials { get; set; }
    }
}
