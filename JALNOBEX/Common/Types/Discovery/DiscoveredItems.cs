using System;
using Newtonsoft.Json;
using JALNOBEX.WebApi.Attributes;
using JALNOBEX.WebApi.Converters;

namespace JALNOBEX.Common.Types.Discovery
{
    /// <summary>
    /// Holds discovered items.
    /// </summary>
    /// <typeparam name="T">The generic params for the discovered items.</typeparam>
    [JsonConverter(typeof(WebApiConverter))]
    public class DiscoveredItems<T>
    {
        /// <summary>
        /// The date (and time) when these items where cached.
        /// </summary>
        [HelpInfo("The date (and time) when these items where cached.")]
        [RequestIgnore]
        public DateTime ModifiedDate { get; set; }

        /// <summary>
        /// The cached items.
        /// </summary>
        [HelpInfo("The cached items.")]
        [RequestIgnore]
        public T[] Items { get; set; }
    }
}
