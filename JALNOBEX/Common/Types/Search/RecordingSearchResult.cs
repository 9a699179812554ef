using System.Runtime.Serialization;
using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Search
{
    /// <summary>
    /// Results of a recording search
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class RecordingSearchResult : SearchResult
    {
        /// <summary>
        /// Identifies the ongoing search so later calls can fetch more results for it.
        /// </summary>
        [DataMember]
        public string SearchToken { get; set; }

        /// <summary>
        /// Lists of video recording sections / thumbnails /
        /// </summary>
        [DataMember]
        public RecordingSection[] RecordingSections { get; set; }
    }

    /// <summary>
    /// Holds result of the old recording search
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class OldRecordingSearchResult : SearchResult
    {
        /// <summary>
        /// Lists of video recording sections / thumbnails /
        /// </summary>
        [DataMember]
        public RecordingSection[] RecordingSections { get; set; }
    }
}
