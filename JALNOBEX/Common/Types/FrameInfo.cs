using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Encapsulates data about frame information.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    public class FrameInfo
    {
        /// <summary>
        /// Gets or sets the frame buffer.
        /// </summary>
        /// <value>
        /// The frame buffer.
        /// </value>
        [DataMember]
        public byte[] FrameBuffer { get; set; }

        /// <summary>
        /// Gets or sets the size of the buffer.
        /// </summary>
        /// <value>
        /// The size of the buffer.
        /// </value>
        [DataMember]
        public int BufferSize { get; set; }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>
        /// The time.
        /// </value>
        [DataMember]
        public DateTime Time { get; set; }

        /// <summary>
        /// Indicates how the frame is encoded by the device.
        /// </summary>
        /// <value>
        /// The encoding.
        /// </value>
        [DataMember]
        public VideoEncodingType Encoding { get; set; }
    }
}
