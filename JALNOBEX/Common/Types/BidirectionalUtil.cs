/*
 * Turns an IBidirectionalEnumerator<T> into ordinary IEnumerable<T> sequences. The forward view
 * hands back the caller's enumerator object itself. The backward view wraps that enumerator once,
 * so MoveNext calls MovePrevious and Reset calls ResetToEnd. Neither view makes a fresh cursor per
 * enumeration, so every GetEnumerator call on a view shares one position with the caller's
 * enumerator.
 */
using System.Collections;
using System.Collections.Generic;

namespace JALNOBEX.Common.Types
{
    public static class BidirectionalUtil<T>
    {
        public static IEnumerable<T> BuildForwardEnumerable(IBidirectionalEnumerator<T> bie)
        {
            return new BiForwardEnumerable<T>(bie);
        }

        public static IEnumerable<T> BuildBackwardEnumerable(IBidirectionalEnumerator<T> bie)
        {
            return new BiBackwardEnumerable<T>(bie);
        }

        /// <summary>
        /// Lazily reads the given iterator from wherever it currently stands. Nothing runs until
        /// the result is enumerated, and the iterator is never reset or disposed here.
        /// </summary>
        public static IEnumerable<T> BuildEnumerable(IEnumerator<T> iterator)
        {
            while (iterator.MoveNext())
                yield return iterator.Current;
        }
    }

    internal class BiBackwardEnumerator<T> : IEnumerator<T>
    {
        private readonly IBidirectionalEnumerator<T> biEnumerator;

        public BiBackwardEnumerator(IBidirectionalEnumerator<T> bie)
        {
            this.biEnumerator = bie;
        }

        public T Current => this.biEnumerator.Current;

        object IEnumerator.Current => Current;

        public bool MoveNext()
        {
            return this.biEnumerator.MovePrevious();
        }

        public void Reset()
        {
            this.biEnumerator.ResetToEnd();
        }

        /// <summary>
        /// Dispose is empty, so a foreach over the backward view leaves the wrapped enumerator
        /// undisposed.
        /// </summary>
        public void Dispose()
        {
        }
    }

    internal class BiForwardEnumerable<T> : IEnumerable<T>
    {
        private readonly IBidirectionalEnumerator<T> biEnumerator;

        public BiForwardEnumerable(IBidirectionalEnumerator<T> bie)
        {
            this.biEnumerator = bie;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Returns the wrapped enumerator itself, so a second foreach continues from the
            // current position instead of starting over, unless the caller resets it first.
            return this.biEnumerator;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal class BiBackwardEnumerable<T> : IEnumerable<T>
    {
        private readonly BiBackwardEnumerator<T> backEnumerator;

        public BiBackwardEnumerable(IBidirectionalEnumerator<T> bie)
        {
            this.backEnumerator = new BiBackwardEnumerator<T>(bie);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.backEnumerator;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
