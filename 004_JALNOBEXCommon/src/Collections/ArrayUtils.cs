using System;
using System.Collections.Generic;
using System.Linq;

namespace JALNOBEX.Common.Collections
{
    /// <summary>
    /// Array helpers.
    /// </summary>
    public static class ArrayUtils
    {
        /// <summary>
        /// Converts every item in parallel and returns the results in the order of the source;
        /// a null source gives null.
        /// </summary>
        public static TOut[] ParallelConvert<TIn, TOut>(this IEnumerable<TIn> source, Func<TIn, TOut> converter)
        {
            if (source == null)
                return null;

            return source.AsParallel().AsOrdered().Select(converter).ToArray();
        }
    }
}
