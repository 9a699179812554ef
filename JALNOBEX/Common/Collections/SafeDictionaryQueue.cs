using System.Collections.Generic;

namespace JALNOBEX.Common.Collections
{
    /// <summary>
    /// Thread-safe FIFO queue with at most one pending value per key: Push for a key already
    /// waiting replaces its value and keeps its place.
    /// </summary>
    public class SafeDictionaryQueue<TKey, TValue>
    {
        private readonly object locker = new object();
        private readonly Queue<TKey> order = new Queue<TKey>();
        private readonly Dictionary<TKey, TValue> values = new Dictionary<TKey, TValue>();

        public int Size
        {
            get { lock (locker) return values.Count; }
        }

        public void Push(TKey key, TValue value)
        {
            lock (locker)
            {
                if (!values.ContainsKey(key))
                    order.Enqueue(key);
                values[key] = value;
            }
        }

        /// <summary>
        /// The oldest waiting value, or default when the queue is empty.
        /// </summary>
        public TValue tryPop()
        {
            lock (locker)
            {
                if (order.Count == 0)
                    return default(TValue);

                var key = order.Dequeue();
                var value = values[key];
                values.Remove(key);
                return value;
            }
        }
    }
}
