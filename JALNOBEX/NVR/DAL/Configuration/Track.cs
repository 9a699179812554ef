/*
 * One track of a recording, with its source tag, numeric media type and state, keyed by a long and
 * linked by RecordingId.
 */
namespace JALNOBEX.NVR.DAL.Configuration
{
    public class Track
    {
        public long Id { get; set; }
        public string RecordingId { get; set; }
        public string SourceTag { get; set; }
        public string Description { get; set; }
        public long MediaType { get; set; }
        public long State { get; set; }
    
        public virtual Recording Recording { get; set; }
    }
}
