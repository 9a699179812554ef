using System;
using JALNOBEX.Common.Net;
using JALNOBEX.Common.Types;

namespace JALNOBEX.NVR.Types
{
    public class VideoSource : IMediaSource
    {
        /// <summary>
        /// Device id number that is the source for this video.
        /// </summary>
        public virtual Guid Id { get; set; }
        /// <summary>
        /// Under ONVIF a configuration has a reference token, this token refers to the video source.
        /// </summary>
        public string Token { get; set; }
        /// <summary>
        /// Device id number that is the source for this video.
        /// </summary>
        public virtual Guid DeviceId { get; set; }
        /// <summary>
        /// Width of video.
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// Height of the video.
        /// </summary>
        public int Height { get; set; }

        public int SourceNum { get; set; }
        /// <summary>
        /// Frame rate of the video.
        /// </summary>
        public float Framerate { get; set;}
        /// <summary>
        /// Is the device currently Enabled? (Not interesting for all devices)
        /// </summary>
        public int IsEanbled { get; set; }
        /// <summary>
        /// How many H264 streams can we support (unicast or multicast)? 
        /// For example if we return MaxH264Streams=3 then
        /// we can return three different addresses with
        /// H264 encoder. One can be RTP UDP unicast, second RTP UDP multicast and third
        /// RTSP watch MaxH264Streams to know what to bring back RTSP/UDP/TCP RTSP/HTTP.
        /// </summary>
        public int MaxH264Streams { get; set; }
        /// <summary>
        /// How many JPEG streams can we support?
        /// </summary>
        public int MaxJPEGStreams { get; set; }
        /// <summary>
        /// How many MPEG-4 streams can we support?
        /// </summary>
        public int MaxMPEG4Streams { get; set; }
        /// <summary>
        /// What is the total number of streams that can be sourced from this media?
        /// Calculated by adding all the three fields above.
        /// </summary>
        public int TotalNumberOfStreams { get; set; }

        public CommunicationProtocol ProtocolType { get; set; }

    }
}
