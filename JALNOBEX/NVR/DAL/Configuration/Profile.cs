/*
 * Row for one media profile of a device, holding its names, three stream URIs and flags. It also
 * holds string keys to the optional configurations it combines, each paired with a virtual
 * navigation property.
 */
namespace JALNOBEX.NVR.DAL.Configuration
{
    public class Profile
    {
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public string Token { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Each transport keeps its own URI column, so a profile can carry any subset of the three.
        /// </summary>
        public string UdpUri { get; set; }
        public string RtspUri { get; set; }
        public string HttpUri { get; set; }
        /// <summary>
        /// Each of these Id strings is the key of the row that the navigation property of the same
        /// kind below loads.
        /// </summary>
        public string VideoEncoderConfigurationId { get; set; }
        public string AudioEncoderConfigurationId { get; set; }
        public string AudioDecoderConfigurationId { get; set; }
        public string VideoSourceConfigurationId { get; set; }
        public string AudioSourceConfigurationId { get; set; }
        public string AudioOutputConfigurationId { get; set; }
        public string PTZNodeId { get; set; }
        public bool SyncState { get; set; }
        public bool Fixed { get; set; }
        public bool AsProfile { get; set; }
        public bool MixProfile { get; set; }
        /// <summary>
        /// VideoStreamId and AudioStreamId are plain strings with no navigation property in this
        /// class.
        /// </summary>
        public string VideoStreamId { get; set; }
        public string AudioStreamId { get; set; }
    
        public virtual AudioDecoderConfiguration AudioDecoderConfiguration { get; set; }
        public virtual AudioEncoderConfiguration AudioEncoderConfiguration { get; set; }
        public virtual AudioOutputConfiguration AudioOutputConfiguration { get; set; }
        public virtual AudioSourceConfiguration AudioSourceConfiguration { get; set; }
        public virtual Device Device { get; set; }
        public virtual PTZNode PTZNode { get; set; }
        public virtual VideoSourceConfiguration VideoSourceConfiguration { get; set; }
        public virtual VideoEncoderConfiguration VideoEncoderConfiguration { get; set; }
    }
}
