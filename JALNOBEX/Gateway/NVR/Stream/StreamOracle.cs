/*
 * Tracks which media streams are active as a set of string keys, each built by CreateKey from a
 * uri and a media type, so callers can ask whether any stream for a host is active.
 */
namespace JALNOBEX.Gateway.NVR.Stream
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using JALNOBEX.Common.Types;

    public class StreamOracle
    {
        private readonly ConcurrentDictionary<string, object> activeStreams = new ConcurrentDictionary<string, object>();
        private object dummy = null;

        /// <summary>
        /// Stores null as the value; adding a key twice keeps one entry, so a single
        /// RemoveActiveStream clears it.
        /// </summary>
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
            // A key counts as active when the host (or host:port) of its uri matches; an IPv6
            // host matches with or without brackets.
            return activeStreams.Keys.Any(x => KeyHasHost(x, host));
        }

        private static bool KeyHasHost(string key, string host)
        {
            var separator = key.LastIndexOf('_');
            Uri uri;
            return separator > 0
                && Uri.TryCreate(key.Substring(0, separator), UriKind.Absolute, out uri)
                && (string.Equals(uri.Host.Trim('[', ']'), host.Trim('[', ']'), StringComparison.OrdinalIgnoreCase)
                    || string.Equals(uri.Authority, host, StringComparison.OrdinalIgnoreCase));
        }


        public string CreateKey(Uri uri, MediaType mediaType)
        {
            return $"{uri}_{mediaType}";
        }
    }
}
