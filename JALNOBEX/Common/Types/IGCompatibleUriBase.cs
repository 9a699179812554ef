/*
 * Base wrapper around System.Uri for the Web API and media URI types, where each subclass reports
 * its UriType. The wrapped Uri is the only data member. The read-only helpers forward to it and
 * give null when it is null. The equality operators compare the wrapped Uri with a bare Uri on
 * either side.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Common.Types
{
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/BaseIGCompatibleUri")]
    [JsonConverter(typeof(WebApi.Converters.WebApiConverter))]
    public abstract class IGCompatibleUriBase
    {
        public abstract UriType Type { get; }

        #region Public properties

        [DataMember]
        public Uri Uri { get; set; }

        public string OriginalString => Uri?.OriginalString;
        public string AbsolutePath => Uri?.AbsolutePath;
        public string Query => Uri?.Query;
        public string Scheme => Uri?.Scheme;

        #endregion


        #region Constructors

        public IGCompatibleUriBase(Uri uri)
        {
            Uri = uri;
        }

        protected IGCompatibleUriBase(string uri)
        {
            // Throws on malformed text. The subclass Parse methods screen out null and empty
            // strings before reaching this constructor.
            Uri = new Uri(uri);
        }

        #endregion


        #region Public methods

        public override string ToString()
        {
            return Uri?.ToString();
        }

        /// <summary>
        /// Uses Uri's own equality. A null wrapper counts as equal to a null Uri, because u2?.Uri
        /// becomes null.
        /// </summary>
        public static bool operator ==(Uri u1, IGCompatibleUriBase u2)
        {
            return u1 == u2?.Uri;
        }

        public static bool operator !=(Uri u1, IGCompatibleUriBase u2)
        {
            return !(u1 == u2?.Uri);
        }

        public static bool operator ==(IGCompatibleUriBase u1, Uri u2)
        {
            return u2 == u1?.Uri;
        }

        public static bool operator !=(IGCompatibleUriBase u1, Uri u2)
        {
            return !(u2 == u1?.Uri);
        }

        /// <summary>
        /// Forwards to Uri.GetComponents and returns null when no Uri is set.
        /// </summary>
        public string GetComponents(UriComponents components, UriFormat format)
        {
            return Uri?.GetComponents(components, format);
        }

        #endregion
    }
}
