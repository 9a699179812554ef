using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using JALNOBEX.Common.Types;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;
using Newtonsoft.Json;
namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Describes an internet endpoint.
    /// </summary>
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/EndPoint")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [JsonObject()]
    [JsonConverter(typeof(WebApiConverter))]
    public class EndPoint
    {
        private string host;

        /// <summary>
        /// The host's IP or host name.
        /// </summary>
        [DataMember]
        [HelpInfo("The end-point's IP or host name.")]
        public string Host 
        {
            get { return host; }
            set
            {
                host = value;
                // Every Host assignment recomputes Version and overwrites any earlier value. A
                // Version assigned afterwards, including one read from serialized data, stays
                // until Host is set again.
                this.Version = value.GetIpVersion();
            }
        }

        /// <summary>
        /// Port used to communicate with the service.
        /// </summary>
        [DataMember]
        [HelpInfo("The end-point's port.")]
        public int Port { get; set; }

        /// <summary>
        /// Tells if the connection to the service should use SSL.
        /// </summary>
        [DataMember]
        [HelpInfo("Determines whether the connection to the end-point should use SSL.")]
        public bool Secured { get; set; }

        /// <summary>
        /// Identifies the IP version.
        /// </summary>
        [DataMember]
        [HelpInfo("The IP version of the host.")]
        public IPVersion Version { get; set; }

        /// <summary>
        /// This constructor is only here for when Data Contracts are being serialized.
        /// </summary>
        public EndPoint()
        {
        }

        public EndPoint(bool secured, string host, int port)
        {
            this.Secured = secured;
            // Going through the Host property also fills in Version.
            this.Host = host;
            this.Port = port;
        }

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Host is compared with string ==, which is ordinal and case-sensitive, so host names
        /// differing only in letter case make endpoints unequal.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            EndPoint ep = obj as EndPoint;

            // The as cast yields null for objects that are not EndPoints, so these return false
            // too.
            if (ep == null)
            {
                return false;
            }

            // return true if the fields match:
            return Host == ep.Host && Port == ep.Port && Secured == ep.Secured;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Host={0}, Port={1}, Secured={2}", Host, Port, Secured);
        }

        public static bool operator ==(EndPoint e1, EndPoint e2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(e1, e2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)e1 == null) || ((object)e2 == null))
            {
                return false;
            }

            // Return true if the fields match:
            return e1.Equals(e2);
        }

        public static bool operator !=(EndPoint e1, EndPoint e2)
        {
            return !(e1 == e2);
        }
    }
}
