/*
 * Hands out one lock object per key of type T, creating it on first request, so callers that lock
 * on the returned object serialize work on equal keys.
 */
using System.Collections.Concurrent;

namespace JALNOBEX.Common.Locks
{
    /// <summary>
    /// make  lock for each  object  of same type
    /// </summary>
    public class LockerKeysManager<T>
    {
        private readonly ConcurrentDictionary<T, object> lockersDic = new ConcurrentDictionary<T, object>();
        private readonly object mainLocker = new object();

        public object GetLocker(T key)
        {
            object valueLocker;
            if (lockersDic.TryGetValue(key, out valueLocker))
                return valueLocker;

            lock (mainLocker)
            {
                // Rechecked under mainLocker because another thread may have added the key after
                // the first lookup; this keeps exactly one object per key.
                if (lockersDic.TryGetValue(key, out valueLocker))
                    return valueLocker;

                lockersDic[key] = new object();
                return lockersDic[key];
            }
        }

        public void RemoveLocker(T key)
        {
            if (!lockersDic.ContainsKey(key))
                return;

            lock (mainLocker)
            {
                // Rechecked under mainLocker so removal does not interleave with GetLocker
                // creating an entry.
                if (!lockersDic.ContainsKey(key))
                    return;

                object value;
                lockersDic.TryRemove(key, out value);
            }
        }
    }
}
