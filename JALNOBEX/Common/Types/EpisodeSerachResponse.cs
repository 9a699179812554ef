/*
 * Holds what an episode search reports back to a caller. It gives the token naming the search, its
 * SearchState, an error code and a completion percentage stored as a 16-bit integer. It also lists
 * the episodes found, each an EpisodeInfo pairing a URI with a start and end time.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using JALNOBEX.Common.Errors;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types
{
   [JsonConverter(typeof(WebApiConverter))]
    public class EpisodeSerachResponse
    {
        [DataMember]
        public string SearchToken { get; set; }

        [DataMember]
        public SearchState SearchState { get; set; }
        
         [DataMember]
        public ErrorCodes Error { get; set; }
         
         [DataMember]
         public Int16 CompletionPercent { get; set; }

         [DataMember]
         public EpisodeInfo[] Episodes { get; set; }
    }

   [JsonConverter(typeof(WebApiConverter))]
    [DataContract]
   public class EpisodeInfo
    {
       [DataMember]
       public string Uri { get; set; }

       [DataMember]
       public DateTime StartTime { get; set; }

       [DataMember]
       public DateTime EndTime { get; set; }
    }
}
