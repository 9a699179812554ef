/*
 * A single-threaded pool of reference-type objects, with no locking: idle items wait in a FIFO
 * queue, and every item handed out is recorded in a HashSet. Get dequeues an idle item or creates
 * one through the factory until the total would exceed maxCapacity. PushBack insists the item came
 * from the pool, then either re-queues it after reset or releases it when the pool is over
 * capacity. Lowering MaxCapacity drops idle items at once, while items that are out are dropped
 * only as they come back.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace JALNOBEX.Common.Pool
{
    class Pool<T> : IPool<T> where T : class
    {
        /// <summary>
        /// A queue, so items are reused in the order they were returned.
        /// </summary>
        readonly Queue<T> bag;
        readonly HashSet<T> usedItems;
        readonly Func<IPool<T>, T> factoryItem;
        readonly Action<T> resetItem;

        int maxCapacity;

        public Pool(Func<IPool<T>, T> factoryItem, Action<T> resetItem, int initialCapacity, int maxCapacity)
        {
            if (initialCapacity < 0)
            {
                throw new ArgumentOutOfRangeException("initialCapacity", "SafeRecycleFactory: initial capacity must be non negative number");
            }

            if (maxCapacity < initialCapacity)
            {
                throw new ArgumentOutOfRangeException("maxCapacity", string.Format("SafeRecycleFactory: '{0}' should ne greater than '{1}'", "maxCapacity", "initialCapacity"));
            }

            if (factoryItem == null)
            {
                throw new ArgumentNullException("factoryItem");
            }

            this.factoryItem = factoryItem;
            this.resetItem = resetItem;
            this.maxCapacity = maxCapacity;

            // Capacity is preallocated to the maximum, since the queue is meant never to hold more
            // than that.
            this.bag = new Queue<T>(maxCapacity);
            this.usedItems = new HashSet<T>();

            for (int i = 0; i < initialCapacity; ++i)
            {
                this.bag.Enqueue(factoryItem(this));
            }
        }

        T AllocateNewItem()
        {
            // Allowed only while idle plus handed-out items stay below the cap; with max 4, 1 idle
            // and 3 out, a fifth item is refused.
            if(this.TotalItemsAllocatedInPool >= this.maxCapacity)
            {
                throw new InvalidOperationException(string.Format("SafeRecycleQueue: Allocated more than {0} allowed items", this.maxCapacity));
            }

            return this.factoryItem(this);
        }

        void TrimMaxCapacity(int maxCapacity)
        {
            this.maxCapacity = maxCapacity;
            int toBeTrimmed = this.TotalItemsAllocatedInPool - maxCapacity;

            // Stops early when the queue runs out, so the total can stay above the new cap until
            // items come back. With max 10 lowered to 5 while 2 are idle and 6 are out, both idle
            // items go and 6 remain out.
            while(toBeTrimmed-- > 0 && this.bag.Count > 0)
            {
                this.bag.Dequeue();
            }
        }

        #region IPool

        public T Get()
        {
            T item;
            // Prefers a reused item, so the factory runs only when the queue is empty.
            if (this.bag.Count > 0)
            {
                item = this.bag.Dequeue();
            }
            else
            {
                item = this.AllocateNewItem();
            }

            if (!this.usedItems.Add(item))
            {
                throw new InvalidOperationException("Got used item");
            }

            return item;
        }

        public void PushBack(T item)
        {
            // After removal the returned item no longer counts. With a cap of 5, 1 idle and 6 out,
            // a returned item leaves a total of 6 and is released without reset; later returns are
            // kept once the total is within the cap.
            if (!this.usedItems.Remove(item))
            {
                throw new InvalidOperationException("Tried to push back an item wich was not taken from the pool");
            }

            // if we allocated too much items return it and don't save it in the bag
            if (this.TotalItemsAllocatedInPool > this.maxCapacity)
            {
                return;
            }

            if (this.resetItem != null)
            {
                this.resetItem(item);
            }

            this.bag.Enqueue(item);
        }

        public void PushBackAllTakenItems()
        {
            // The total is read once before the loop, because each enqueue would raise it while
            // usedItems is cleared only afterwards. So either every item is re-queued or, when the
            // total is above the cap, none are. Items not re-queued are simply released.
            int totalAllocated = this.TotalItemsAllocatedInPool;
            // The reset runs here, at return time, so items handed out again later come back
            // already reset.
            foreach (var item in this.usedItems)
            {
                if (totalAllocated <= this.maxCapacity)
                {
                    if (this.resetItem != null)
                    {
                        this.resetItem(item);
                    }

                    this.bag.Enqueue(item);
                }
            }

            // Clear anyway. We cleared everything we can, there is no point in keeping the rest
            this.usedItems.Clear();
        }

        public int ItemsCurrentlyInPool { get { return this.bag.Count; } }
        /// <summary>
        /// Always a real count, since tracking is not optional in this pool.
        /// </summary>
        public int TotalItemsAllocatedInPool { get { return this.bag.Count + this.usedItems.Count; } }
        public int ItemsNotInPool { get { return this.usedItems.Count; } }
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
