using System;

namespace JALNOBEX.Common.Utilities
{
    /// <summary>
    /// Helpers for addresses kept as text.
    /// </summary>
    public static class UriExtensions
    {
        /// <summary>
        /// True when the text is an absolute https address; null or empty text gives false.
        /// </summary>
        public static bool IsHttps(this string uri)
        {
            Uri parsed;
            return !string.IsNullOrEmpty(uri)
                && Uri.TryCreate(uri, UriKind.Absolute, out parsed)
                && parsed.Scheme == Uri.UriSchemeHttps;
        }

        /// <summary>
        /// The absolute address of the text, or null for null, empty or invalid text.
        /// </summary>
        public static Uri Parse(this string uri)
        {
            Uri parsed;
            if (string.IsNullOrEmpty(uri) || !Uri.TryCreate(uri, UriKind.Absolute, out parsed))
                return null;
            return parsed;
        }
    }
}
