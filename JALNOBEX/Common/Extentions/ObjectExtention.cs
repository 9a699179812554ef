using System;
using System.Text;
using Newtonsoft.Json;

namespace JALNOBEX.Common.Extentions
{
    /// <summary>
    /// Text forms of objects and strings used for logs, messages and tokens.
    /// </summary>
    public static class ObjectExtention
    {
        private static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        /// <summary>
        /// Indented JSON of the object; null gives "null".
        /// </summary>
        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj, jsonSettings);
        }

        /// <summary>
        /// Base64 of the string's UTF-8 bytes.
        /// </summary>
        public static string Base64Encode(this string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// The UTF-8 text of base64; throws FormatException when the text is not base64.
        /// </summary>
        public static string Base64Decode(this string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        /// <summary>
        /// Cuts the time down to a whole multiple of the span, e.g. to the millisecond.
        /// </summary>
        public static DateTime Truncate(this DateTime dateTime, TimeSpan timeSpan)
        {
            if (timeSpan <= TimeSpan.Zero)
                return dateTime;
            return dateTime.AddTicks(-(dateTime.Ticks % timeSpan.Ticks));
        }

        /// <summary>
        /// The later of the two times.
        /// </summary>
        public static DateTime Max(this DateTime dateTime, DateTime other)
        {
            return dateTime >= other ? dateTime : other;
        }

        /// <summary>
        /// The earlier of the two times.
        /// </summary>
        public static DateTime Min(this DateTime dateTime, DateTime other)
        {
            return dateTime <= other ? dateTime : other;
        }

        /// <summary>
        /// True when the value occurs in the text, compared as the comparison says.
        /// </summary>
        public static bool Contains(this string text, string value, StringComparison comparison)
        {
            return text.IndexOf(value, comparison) >= 0;
        }
    }
}
