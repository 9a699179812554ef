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

        /// <summary>
        /// Puts the item in place of every element the match picks; a null array is left as is.
        /// </summary>
        public static void ReplaceItem<T>(this T[] array, T item, Func<T, bool> match)
        {
            if (array == null)
                return;

            for (var i = 0; i < array.Length; i++)
            {
                if (match(array[i]))
                    array[i] = item;
            }
        }
    }
}
