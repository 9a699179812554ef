/*
 * ThumbnailInfo pairs an image URI with its time. ThumbnailSearchResult adds a search token, a
 * progress value and an array of ThumbnailInfo to the SearchState it inherits, and overrides
 * ResultCount to count the thumbnails it holds.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Search
{
    [JsonConverter(typeof(WebApiConverter))]
    public class ThumbnailInfo
    {
        [DataMember]
        public IGCompatibleUri Uri { get; set; }

        [DataMember]
        public DateTime Time { get; set; }
    }

    [JsonConverter(typeof(WebApiConverter))]
    public class ThumbnailSearchResult : SearchResult
    {
        /// <summary>
        /// Search token for reference
        /// </summary>
        [DataMember]
        public string SearchToken { get; set; }

        /// <summary>
        /// List of returned Thumbnails
        /// </summary>
        [DataMember]
        public ThumbnailInfo[] Thumbnails { get; set; }

        /// <summary>
        /// Indicates the search progress
        /// </summary>
        [DataMember]
        public short CompletionPercent { get; set; }

        /// <summary>
        /// A null Thumbnails array counts as 0 rather than throwing; an array of 5 thumbnails
        /// returns 5.
        /// </summary>
        public override int ResultCount()
        {
            return Thumbnails == null ? 0 : Thumbnails.Length;
        }
    }
}
