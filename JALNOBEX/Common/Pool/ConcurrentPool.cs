/*
 * Recycles reference-type objects and is built for use by several threads: idle items sit in a
 * ConcurrentBag, and items handed out can be recorded in a ConcurrentDictionary used as a set. Get
 * takes an idle item or asks the factory for a new one, and PushBack resets the item and returns
 * it to the bag unless the pool is above capacity. The capacity rules rely on
 * TotalItemsAllocatedInPool, which counts only idle items plus tracked items. When tracking is
 * off, that total is -1, and the capacity checks compare against -1.
 */
using System;
using System.Collections.Concurrent;
using System.Text;

namespace JALNOBEX.Common.Pool
{
    public class ConcurrentPool<T> : IPool<T> where T : class
    {
        readonly ConcurrentBag<T> bag;
        /// <summary>
        /// Null when tracking is off. The int value is unused; only the keys matter, and they make
        /// a second Get or PushBack of the same item detectable.
        /// </summary>
        readonly ConcurrentDictionary<T, int> usedItems;
        readonly Func<IPool<T>, T> factoryItem;
        readonly Action<T> resetItem;

        /// <summary>
        /// Not readonly because the MaxCapacity setter can change it after construction.
        /// </summary>
        int maxCapacity;

        public ConcurrentPool(Func<IPool<T>, T> factoryItem, Action<T> resetItem, int initialCapacity, int maxCapacity, bool trackUsedItems)
        {
            if (initialCapacity < 0)
            {
                throw new ArgumentOutOfRangeException("initialCapacity", "initial capacity must be non negative number");
            }

            if (maxCapacity < initialCapacity)
            {
                throw new ArgumentOutOfRangeException("maxCapacity", string.Format("'{0}' should be greater than '{1}'", "maxCapacity", "initialCapacity"));
            }

            if (factoryItem == null)
            {
                throw new ArgumentNullException("factoryItem");
            }

            this.factoryItem = factoryItem;
            this.resetItem = resetItem;
            this.maxCapacity = maxCapacity;

            this.bag = new ConcurrentBag<T>();

            if (trackUsedItems)
            {
                // Concurrency level 2, sized for the initial items.
                this.usedItems = new ConcurrentDictionary<T, int>(2, initialCapacity);
            }

            for (int i = 0; i < initialCapacity; ++i)
            {
                // The factory receives this pool, so items can hold a reference to the pool they
                // came from.
                this.bag.Add(factoryItem(this));
            }
        }

        T AllocateNewItem()
        {
            // The check and the factory call are separate steps, so threads calling Get at the
            // same moment can each pass the check. Without tracking the total is -1, so this check
            // never throws while the capacity is zero or more.
            if (this.TotalItemsAllocatedInPool >= this.maxCapacity)
            {
                throw new InvalidOperationException(string.Format("Allocated more than {0} allowed items", this.maxCapacity));
            }

            return this.factoryItem(this);
        }

        void TrimMaxCapacity(int maxCapacity)
        {
            this.maxCapacity = maxCapacity;
            // Only idle items in the bag are discarded; items that are handed out stay out until
            // returned. With max 10 changed to 7 while 6 are idle and 4 are out, 3 idle items are
            // dropped.
            int toBeTrimmed = this.TotalItemsAllocatedInPool - maxCapacity;

            while (toBeTrimmed-- > 0)
            {
                T item;
                if (!this.bag.TryTake(out item))
                {
                    break;
                }
            }
        }

        #region IPool

        public T Get()
        {
            T item = default(T);
            if (!this.bag.TryTake(out item))
            {
                item = this.AllocateNewItem();
            }

            // A factory or bag item that is already recorded as in use makes Get throw; by then
            // the item has left the bag.
            if (this.usedItems != null && !this.usedItems.TryAdd(item, 0))
            {
                throw new InvalidOperationException("Got used item");
            }

            return item;
        }

        public void PushBack(T item)
        {
            int val;
            // With tracking on, an item that was never handed out, or was already returned, causes
            // an exception before any reset.
            if (this.usedItems != null && !this.usedItems.TryRemove(item, out val))
            {
                throw new InvalidOperationException("Tried to push back an item wich was not taken from the pool");
            }

            if (this.resetItem != null)
            {
                this.resetItem(item);
            }

            // The item has already been reset, and it has already left the tracking set, so it is
            // not counted in this total. Above capacity the reset item is released rather than
            // stored.
            if (this.TotalItemsAllocatedInPool > this.maxCapacity)
            {
                return;
            }

            this.bag.Add(item);
        }

        public void PushBackAllTakenItems()
        {
            if (this.usedItems == null)
            {
                throw new NotSupportedException("Cannot do this without tracking used items");
            }

            // Keys is a snapshot, so items handed out during the loop are left alone. TryRemove
            // ensures that an item returned by another thread in the meantime is not added twice.
            foreach (var item in this.usedItems.Keys)
            {
                int val;
                if (this.usedItems.TryRemove(item, out val))
                {
                    // The item being checked has just left the tracking set and is not yet in the
                    // bag, so it does not count toward this total.
                    if (this.TotalItemsAllocatedInPool <= this.maxCapacity)
                    {
                        if (this.resetItem != null)
                        {
                            this.resetItem(item);
                        }

                        this.bag.Add(item);
                    }
                }
            }
        }

        public int ItemsCurrentlyInPool { get { return this.bag.Count; } }
        /// <summary>
        /// Lifted arithmetic: when usedItems is null the sum is null and becomes -1. For example, 3
        /// idle items with tracking off report -1, not 3.
        /// </summary>
        public int TotalItemsAllocatedInPool { get { return this.bag.Count + this.usedItems?.Count ?? -1; } }
        public int ItemsNotInPool { get { return this.usedItems?.Count ?? -1; } }
        public int MaxCapacity
        {
            get
            {
                return this.maxCapacity;
            }
            set
            {
                // Raising the limit only stores it; lowering it, or setting the same value, goes
                // through the trim.
                if (value > this.maxCapacity)
                {
                    this.maxCapacity = value;
                }
                else
                {
                    this.TrimMaxCapacity(value);
                }
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder(256);
            sb.AppendFormat("Currently: {0}\r\n", this.ItemsCurrentlyInPool);
            sb.AppendFormat("Total allocated: {0}\r\n", this.TotalItemsAllocatedInPool);
            sb.AppendFormat("Out of pool: {0}\r\n", this.ItemsNotInPool);
            sb.AppendFormat("Max Capacity: {0}\r\n", this.maxCapacity);
            return sb.ToString();
        }
        #endregion
    }
}
