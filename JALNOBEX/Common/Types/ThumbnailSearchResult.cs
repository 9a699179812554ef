/*
 * Reports a thumbnail search: the token naming it, its state, the thumbnails found and a
 * completion percentage held as a 16-bit integer.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    public class ThumbnailSearchResult
    {
        [DataMember]
        public string SearchToken { get; set; }

        [DataMember]
        public SearchState SearchState { get; set; }

        [DataMember]
        public ThumbnailInfo[] Thumbnails { get; set; }

        [DataMember]
        public Int16 CompletionPercent { get; set; }
    }
}
