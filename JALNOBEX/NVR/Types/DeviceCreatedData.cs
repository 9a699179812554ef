/*
 * Holds the extra data kept when a device is created: ONVIF credentials and endpoints, or generic
 * video and audio sources whose stream URIs can be rewritten in place.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// Additional information for Onvif device.
    /// </summary>

    [DataContract]
    public class OnvifCreatedData
    {
        /// <summary>
        /// Default password.
        /// </summary>
        [DataMember]
        public string DefaultPassword { get; set; }

        /// <summary>
        /// Device supported credentials.
        /// </summary>
        [DataMember]
        public IEnumerable<Credentials> DeviceCredentials { get; set; }

        /// <summary>
        /// Endpoints of the device supported services.
        /// </summary>
        [DataMember]
        public EndPoint[] PossibleEndPoints { get; set; }
    }

    [DataContract]
    public class GenericCreatedData
    {
        [DataMember]
        public GenericSource[] VideoSources { get; set; }

        [DataMember]
        public GenericSource[] AudioSources { get; set; }

        /// <summary>
        /// Searches video sources first and looks at audio sources only when no video stream
        /// matched, so at most one URI changes per call; the result says whether one did.
        /// </summary>
        public bool ReplaceUri(System.Uri oldUri, string newUri)
        {
            var replaced = false;
            if (VideoSources != null)
                replaced = this.ReplaceUri(VideoSources, oldUri, newUri);
            if (!replaced && AudioSources != null)
                replaced = this.ReplaceUri(AudioSources, oldUri, newUri);
            return replaced;
        }

        private bool ReplaceUri(GenericSource[] sources, System.Uri oldUri, string newUri)
        {
            if (sources == null)
                return false;

            // The Uri is compared as its ToString text with exact, case-sensitive string equality;
            // a null oldUri becomes null and then matches a null entry in StreamsUri.
            var uriStr = oldUri != null ? oldUri.ToString() : null;
            // Picks the first source holding the URI anywhere in its StreamsUri; sources with a
            // null StreamsUri are skipped.
            var genericSource = sources.FirstOrDefault(x => x.StreamsUri != null && x.StreamsUri.Any(y => y == uriStr));

            if (genericSource == null)
                return false;

            for (var i = 0; i < genericSource.StreamsUri.Length; i++)
            {
                // Only the first matching slot is replaced: with StreamsUri of [a, b, a] and
                // oldUri a, the result is [newUri, b, a]. The array is changed in place, so every
                // holder of this source sees it.
                if (genericSource.StreamsUri[i] == uriStr)
                {
                    genericSource.StreamsUri[i] = newUri;
                    return true;
                }
            }

            return false;
        }
    }
}
