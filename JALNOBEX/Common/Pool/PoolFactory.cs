/*
 * Chooses the pool class from a PoolType value, so callers see only IPool and not which class
 * holds the items. The regular pool always tracks items that are handed out and takes no tracking
 * flag, so trackUsedItems only reaches the concurrent pool.
 */
using System;

namespace JALNOBEX.Common.Pool
{
    public static class PoolFactory<T> where T : class
    {
        public static IPool<T> Create(PoolType poolType, Func<IPool<T>, T> factoryItem, Action<T> resetItem, int initialCapacity, int maxCapacity, bool trackUsedItems)
        {
            switch (poolType)
            {
                case PoolType.RegularPool:
                    return new Pool<T>(factoryItem, resetItem, initialCapacity, maxCapacity);
                case PoolType.ConcurrentPool:
                    return new ConcurrentPool<T>(factoryItem, resetItem, initialCapacity, maxCapacity, trackUsedItems);
                // Any PoolType value not handled above, such as an out-of-range cast integer,
                // throws here.
                default:
                    throw new InvalidOperationException();
            }
        }

        public static IPool<T> Create(PoolType poolType, Func<IPool<T>, T> factoryItem, int initialCapacity, int maxCapacity, bool trackUsedItems)
        {
            // Passes a null reset action, so returned items go back into the pool unchanged.
            return PoolFactory<T>.Create(poolType, factoryItem, null, initialCapacity, maxCapacity, trackUsedItems);
        }
    }
}
