/*
 * Reports a recording search as its state together with the recording sections found.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class RecordingSearchResult
    {
        [DataMember]
        public SearchState SearchState { get; set; }

        [DataMember]
        public string SearchToken { get; set; }

        [DataMember]
        public RecordingSection[] RecordingSections { get; set; }
    }

    /// <summary>
    /// Holds the same state and sections as RecordingSearchResult but has no SearchToken, so a
    /// search cannot be named from this result.
    /// </summary>
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public class OldRecordingSearchResult
    {
        [DataMember]
        public SearchState SearchState { get; set; }

        [DataMember]
        public RecordingSection[] RecordingSections { get; set; }
    }
}
