using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Options
{
    /// <summary>
    /// Holds the encoding options per resolution.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class VideoStreamOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VideoStreamOptions"/> class.
        /// </summary>
        public VideoStreamOptions() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoStreamOptions"/> class.
        /// </summary>
        /// <param name="optionId">The option identifier.</param>
        /// <param name="options">The options.</param>
        public VideoStreamOptions(Guid optionId, EncodingOptions[] options)
        {
            // The array is stored as given, not copied, so later changes by the caller show
            // through; null is accepted.
            this.OptionId = optionId;
            this.Options = options;
        }

        /// <summary>
        /// Gets or sets the option unique identifier.
        /// </summary>
        /// <value>
        /// The option unique identifier.
        /// </value>
        [DataMember]
        public Guid OptionId { get; set; }

        /// <summary>
        /// Gets or sets the video stream options.
        /// </summary>
        /// <value>
        /// The options.
        /// </value>
        [DataMember]
        public EncodingOptions[] Options { get; set; }
    }
}
