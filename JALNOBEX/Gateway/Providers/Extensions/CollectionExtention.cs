using System;
using System.Collections.Generic;

namespace JALNOBEX.Gateway.Providers.Extensions
{
    /// <summary>
    /// Collection helpers for provider results.
    /// </summary>
    public static class CollectionExtention
    {
        /// <summary>
        /// Runs the action on every item, in order.
        /// </summary>
        public static void ForEach<T>(IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }
    }
}
