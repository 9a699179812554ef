using System.Runtime.Serialization;

// ReSharper disable once CheckNamespace
namespace JALNOBEX.NVR.Types
{
    /// <summary>
    /// A list of security devices.
    /// </summary>
    [DataContract]
    public class Resources
    {
        /// <summary>
        /// An audio sources array.
        /// </summary>
        [DataMember]
        public AudioSource[] AudioSources { get; set; }
        /// <summary>
        /// A video sources array.
        /// </summary>
        [DataMember]
        public VideoSource[] VideoSources { get; set; }
        /// <summary>
        /// A relays array.
        /// </summary>
        [DataMember]
        public Relay[] Relays { get; set; }
        /// <summary>
        /// A digital inputs array.
        /// </summary>
        [DataMember]
        public DigitalIO[] DigitalInputs { get; set; }
    }
}
