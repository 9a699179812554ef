/*
 * Describes how the web API server listens. Mode chooses between serving both HTTP and HTTPS or
 * HTTPS alone, and the Http and Https settings each hold a port. The HTTPS settings also name who
 * the certificate is issued to and whether a self-signed certificate is used.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.GeneralData
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/WebApiServerSettings")]
    public class WebApiServerSettings
    {
        [DataMember]
        public TransportMode Mode { get; set; }
        [DataMember]
        public Http Http { get; set; }
        [DataMember]
        public Https Https { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class Http
    {
        [DataMember]
        public int Port { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class Https
    {
        [DataMember]
        public int Port { get; set; }
        [DataMember]
        public string CertificateIssuedTo { get; set; }
        [DataMember]
        public bool UseSelfSignedCertificate { get; set; }
    }

    public enum TransportMode
    {
        HttpAndHttps,
        HttpsOnly
    }
}
