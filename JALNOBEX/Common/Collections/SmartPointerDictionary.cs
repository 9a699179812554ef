using System;
using System.Collections.Generic;
using System.Linq;

namespace JALNOBEX.Common.Collections
{
    /// <summary>
    /// A shared value with the count of its holders.
    /// </summary>
    public class SmartReference<TValue>
    {
        internal SmartReference(TValue value)
        {
            Value = value;
            GetCount = 1;
        }

        public TValue Value { get; private set; }

        /// <summary>
        /// How many holders the value has.
        /// </summary>
        public int GetCount { get; internal set; }
    }

    /// <summary>
    /// Reference-counted dictionary: TryAddValue creates the value for a new key or takes one
    /// more reference to the existing one; TryRelease drops a reference and removes the entry
    /// when the last one goes, so the caller knows when to dispose the value.
    /// </summary>
    public class SmartPointerDictionary<TKey, TValue>
    {
        private readonly object locker = new object();
        private readonly Dictionary<TKey, SmartReference<TValue>> items = new Dictionary<TKey, SmartReference<TValue>>();

        /// <summary>
        /// True when the value was created by factory (first reference); false when the key was
        /// there and its count went up. The factory runs under the lock, once per new key.
        /// </summary>
        public bool TryAddValue(TKey key, Func<TValue> factory, out TValue value)
        {
            lock (locker)
            {
                SmartReference<TValue> reference;
                if (items.TryGetValue(key, out reference))
                {
                    reference.GetCount++;
                    value = reference.Value;
                    return false;
                }

                value = factory();
                items.Add(key, new SmartReference<TValue>(value));
                return true;
            }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (locker)
            {
                SmartReference<TValue> reference;
                if (items.TryGetValue(key, out reference))
                {
                    value = reference.Value;
                    return true;
                }
                value = default(TValue);
                return false;
            }
        }

        /// <summary>
        /// Drops one reference; true when it was the last one and the entry is removed. An
        /// unknown key gives false.
        /// </summary>
        public bool TryRelease(TKey key)
        {
            lock (locker)
            {
                SmartReference<TValue> reference;
                if (!items.TryGetValue(key, out reference))
                    return false;

                if (--reference.GetCount > 0)
                    return false;

                items.Remove(key);
                return true;
            }
        }

        /// <summary>
        /// A snapshot of the entries.
        /// </summary>
        public IEnumerable<SmartReference<TValue>> Values
        {
            get { lock (locker) return items.Values.ToArray(); }
        }

        /// <summary>
        /// A snapshot of the values whose key matches.
        /// </summary>
        public IEnumerable<TValue> Find(Func<TKey, bool> match)
        {
            lock (locker)
            {
                return items.Where(pair => match(pair.Key)).Select(pair => pair.Value.Value).ToArray();
            }
        }
    }
}
