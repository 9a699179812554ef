/*
 * Describes a device for data-contract and Web API serialization, covering identity, vendor and
 * model, network address, user, status, event mode and properties. Host, Port and Secured are also
 * offered together as a lazily built EndPoint. SystemId and MaxProfiles carry no DataMember
 * attribute, so the data contract serializer leaves them out.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class DeviceInfo
    {
        /// <summary>
        /// Cached result of DnsEndPoint. It is built once on first read and is not rebuilt when
        /// Host, Port or Secured change later.
        /// </summary>
        private EndPoint dnsEndPoint;

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string VendorName { get; set; }

        [DataMember]
        public string ModelName { get; set; }

        [DataMember]
        public Guid? ProviderId { get; set; }

        [DataMember]
        public string Firmware { get; set; }

        [DataMember]
        public string Host { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public bool Secured { get; set; }

        [DataMember]
        public string MacAddress { get; set; }

        [DataMember]
        public User User { get; set; }

        [DataMember]
        public DeviceStates Status { get; set; }

        [DataMember]
        public string SerialNumber { get; set; }

        public Guid SystemId { get; set; }

        [DataMember]
        public EventModes EventMode { get; set; }

        public int? MaxProfiles { get; set; }

        /// <summary>
        /// Token is the Id in Guid's default hyphenated text form.
        /// </summary>
        public string Token => this.Id.ToString();

        public EndPoint DnsEndPoint
        {
            get
            {
                // While Host is null or empty, nothing is cached and null is returned, so a read
                // after Host is set still builds the endpoint.
                if (dnsEndPoint == null && !string.IsNullOrEmpty(this.Host))
                {
                    dnsEndPoint = new EndPoint
                    {
                        Host = this.Host,
                        Port = this.Port,
                        Secured = Secured
                    };
                }
                return dnsEndPoint;
            }
        }

        [DataMember]
        public bool Persistent { get; set; }

        [DataMember]
        public DeviceProperties Properties { get; set; }

        [DataMember]
        public ServiceVersion PreferredServiceVersion { get; set; }
    }
}
