/*
 * Row for one video source of a device, with its size, frame rate, optional stream limits and the
 * source configurations built on it.
 */
using System;
using System.Collections.Generic;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class VideoSource
    {
        public VideoSource()
        {
            this.VideoSourceConfiguration = new HashSet<VideoSourceConfiguration>();
        }
    
        public string Id { get; set; }
        public string DeviceId { get; set; }
        public string Token { get; set; }
        public long SourceNum { get; set; }
        /// <summary>
        /// IsEanbled is a long, not a bool, so callers compare it with a number.
        /// </summary>
        public long IsEanbled { get; set; }
        /// <summary>
        /// Stream limits are nullable; an empty column means no value.
        /// </summary>
        public Nullable<int> MaxH264Streams { get; set; }
        public Nullable<int> MaxMPEG4Streams { get; set; }
        public Nullable<int> MaxJPEGStreams { get; set; }
        public Nullable<int> TotalNumberOfStreams { get; set; }
        public long Width { get; set; }
        public long Height { get; set; }
        public double Framerate { get; set; }
        public long ProtocolType { get; set; }
    
        public virtual Device Device { get; set; }
        public virtual ICollection<VideoSourceConfiguration> VideoSourceConfiguration { get; set; }
    }
}
