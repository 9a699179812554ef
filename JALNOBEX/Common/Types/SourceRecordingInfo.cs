/*
 * Describes where and how to reach a source's recordings: RTSP, HTTP and HTTPS URIs, a start and
 * end time, credentials, and the id and type of the serving server. It implements
 * IHaveSampleObject by building a filled-in example instance. SourceId is marked both
 * RequestIgnore and ResponseIgnore.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class SourceRecordingInfo : IHaveSampleObject
    {
        [DataMember]
        public string RtspUri { get; set; }

        [DataMember]
        public string HttpUri { get; set; }

        [DataMember]
        public string HttpsUri { get; set; }

        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public DateTime EndTime { get; set; }

        [DataMember]
        public Credentials Credentials { get; set; }

        [DataMember]
        public Guid ServerId { get; set; }

        /// <summary>
        /// The attribute lists Device and NVR as the ServerType values named for this property.
        /// </summary>
        [DataMember]
        [EnumSpecificValues(typeof(ServerType), ServerType.Device, ServerType.NVR)]
        public ServerType ServerType { get; set; }

        [DataMember]
        [RequestIgnore]
        [ResponseIgnore]
        public string SourceId { get; set; }

        /// <summary>
        /// Builds a new instance on each call with placeholder strings and a fresh Guid, so samples
        /// differ in ServerId. HttpsUri and SourceId stay null, and both times stay at
        /// DateTime.MinValue.
        /// </summary>
        public object GetSampleObject()
        {
            return new SourceRecordingInfo
            {
                Credentials = new Credentials
                {
                    Username = "sample string 1",
                    Password = "sample string 2"
                },
                HttpUri = "sample string 3",
                RtspUri = "sample string 4",
                ServerId = Guid.NewGuid(),
                ServerType = ServerType.NVR
            };
        }
    }
}
