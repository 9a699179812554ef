using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Holds common video configuration settings.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class VideoConfigurationSettings
    {
        /// <summary>
        /// Gets or sets the bounds.
        /// </summary>
        /// <value>
        /// The bounds.
        /// </value>
        [DataMember]
        public IntRectangle Bounds { get; set; }

        /// <summary>
        /// Gets or sets the configuration for rotation
        /// </summary>
        /// <value>
        /// The rotation configuration.
        /// </value>
        [DataMember]
        public Rotate Rotate { get; set; }
    }

    /// <summary>
    /// Holds information about video source configuration.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class VideoSourceConfiguration : VideoConfigurationSettings, ICommonType
    {
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>
        /// The unique identifier.
        /// </value>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the source unique id.
        /// </summary>
        /// <value>
        /// The source unique id.
        /// </value>
        [DataMember]
        public Guid SourceId { get; set; }

        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        /// <value>
        /// The token.
        /// </value>
        [DataMember]
        public string Token { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Unlike the members above, these two have no documentation comments, yet they are still
        /// part of the serialized contract.
        /// </summary>
        [DataMember]
        public Guid DeviceId { get; set; }

        /// <summary>
        /// Kept beside SourceId so a configuration can be matched to its source either by Guid or
        /// by token.
        /// </summary>
        [DataMember]
        public string SourceToken { get; set; }
    }
}
