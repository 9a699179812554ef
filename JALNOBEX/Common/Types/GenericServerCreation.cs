/*
 * Extends the manual server creation request with arrays of generic video and audio sources,
 * published under its own data-contract namespace.
 */
using System.Runtime.Serialization;

namespace JALNOBEX.Common.Types
{
    [DataContract(Namespace = "http://ValnebexSecurity/2013/01/" + nameof(GenericServerCreation))]
    public class GenericServerCreation : ManualServerCreation
    {
        [DataMember]
        public GenericSource[] GenericVideoSources { get; set; }

        [DataMember]
        public GenericSource[] GenericAudioSources { get; set; }
    }
}
