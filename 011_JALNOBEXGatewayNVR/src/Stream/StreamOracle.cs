namespace JALNOBEX.Gateway.NVR.Stream
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using JALNOBEX.Common.Types;

    public class StreamOracle
    {
        /// <summary>
        /// Used as a concurrent set; only the keys carry meaning.
        /// </summary>
        private readonly ConcurrentDictionary<string, object> activeStreams = new ConcurrentDictionary<string, object>();
        private object dummy = null;

        public void AddActiveStream(string key)
        {
            activeStreams[key] = dummy;
        }

        public void RemoveActiveStream(string key)
        {
            activeStreams.TryRemove(key, out dummy);
        }

        public bool ContainActiveStream(string host)
        {
            // Substring match, so any key whose text contains the host counts as active.
            return activeStreams.Keys.Any(x => x.Contains(host));
        }


        public string CreateKey(Uri uri, MediaType mediaType)
        {
            return $"{uri}_{mediaType}";
        }
    }
}
