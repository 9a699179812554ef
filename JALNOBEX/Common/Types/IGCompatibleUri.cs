/*
 * URI wrapper tagged as a Web API address: it reports UriType.WebApi and is shown in help as a
 * plain string.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;

namespace JALNOBEX.Common.Types
{
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/" + nameof(IGCompatibleUri))]
    [JsonConverter(typeof(WebApi.Converters.WebApiConverter))]
    [HelpInfo(ShowAsType = typeof(string))]
    public class IGCompatibleUri : IGCompatibleUriBase
    {
        [DataMember]
        public override UriType Type => UriType.WebApi;

        public IGCompatibleUri(Uri uri) : base(uri) { }

        private IGCompatibleUri(string uri) : base(uri) { }

        public static IGCompatibleUri Parse(string val)
        {
            // Null or empty text gives null. Any other text is passed to new Uri, which throws
            // when it cannot parse it.
            if (string.IsNullOrEmpty(val)) return null;
            return new IGCompatibleUri(val);
        }
    }
}
