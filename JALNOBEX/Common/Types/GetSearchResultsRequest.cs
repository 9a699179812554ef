using System;
using System.Runtime.Serialization;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Encapsulates data about search results request.
    /// </summary>
    [DataContract]
    public class GetSearchResultsRequest
    {
        /// <summary>
        /// Gets or sets the search token.
        /// </summary>
        /// <value>
        /// The search token.
        /// </value>
        [DataMember]
        public string SearchToken { get; set; }

        /// <summary>
        /// Gets or sets the minimum results.
        /// </summary>
        /// <value>
        /// The minimum results.
        /// </value>
        [DataMember]
        public int MinResults { get; set; }

        /// <summary>
        /// Gets or sets the max results.
        /// </summary>
        /// <value>
        /// The max results.
        /// </value>
        [DataMember]
        public int MaxResults { get; set; }

        /// <summary>
        /// Gets or sets the wait time.
        /// </summary>
        /// <value>
        /// The wait time.
        /// </value>
        [DataMember]
        public TimeSpan WaitTime { get; set; }
    }
}
