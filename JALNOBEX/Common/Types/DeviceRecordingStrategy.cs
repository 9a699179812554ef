using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Encapsulates data about the device recording strategy.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(WebApiConverter))]
    public class DeviceRecordingStrategy
    {
        /// <summary>
        /// Gets a value indicating whether to start recording video.
        /// </summary>
        /// <value>
        ///   <c>true</c> if start recording video; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool StartRecordingVideo { get; }

        /// <summary>
        /// Gets a value indicating whether to start recording audio.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [start recording audio]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool StartRecordingAudio { get; }

        /// <summary>
        /// Gets a value indicating whether to create a recording schuedule.
        /// </summary>
        /// <value>
        ///   <c>true</c> if a recording schedule should be created; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool CreateRecordingSchedule { get; } = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceRecordingStrategy" /> class.
        /// </summary>
        public DeviceRecordingStrategy()
        {
            // By default video recording starts, audio does not, and CreateRecordingSchedule stays
            // true from its initializer.
            this.StartRecordingVideo = true;
            this.StartRecordingAudio = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceRecordingStrategy" /> class.
        /// </summary>
        /// <param name="createRecordingSchedule">if set to <c>true</c> [create recording schedule].</param>
        /// <param name="recordVideo">if set to <c>true</c> [record video].</param>
        /// <param name="recordAudio">if set to <c>true</c> [record audio].</param>
        public DeviceRecordingStrategy(bool createRecordingSchedule, bool recordVideo, bool recordAudio)
        {
            // Get-only properties can be set here only, so the strategy cannot change after
            // construction.
            this.CreateRecordingSchedule = createRecordingSchedule;
            this.StartRecordingVideo = recordVideo;
            this.StartRecordingAudio = recordAudio;
        }
    }
}
