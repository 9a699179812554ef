/*
 * Base for the search result types, which share SearchState and may override ResultCount.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Search
{
    [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
    public abstract class SearchResult
    {
        [DataMember]
        public SearchState SearchState { get; set; }

        /// <summary>
        /// Returns 0 unless a subclass overrides it, as ThumbnailSearchResult does.
        /// </summary>
        public virtual int ResultCount()
        {
            return 0;
        }
    }
}
