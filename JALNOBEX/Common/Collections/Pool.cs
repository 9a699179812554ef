using System;
using System.Collections.Concurrent;
using System.Threading;
using JALNOBEX.Log;

namespace JALNOBEX.Common.Collections
{
    /// <summary>
    /// Item of a Pool, counted by references: Allocate hands it out with one reference,
    /// AddReference adds one, and Release drops one; the last Release resets the item and gives it
    /// back to its pool.
    /// </summary>
    public abstract class PoolItemRefCount
    {
        private int refCount;
        private IPoolReturn pool;

        protected ILogger log = new NullLog();
        protected string ownerName;
        protected int itemId;

        public int RefCount
        {
            get { return Volatile.Read(ref refCount); }
        }

        /// <summary>
        /// Clears the item's content before it goes back to the pool.
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// Called once, when the pool has made the item; ownerName, itemId and log are set.
        /// </summary>
        protected virtual void OnInitialize()
        {
        }

        public void AddReference()
        {
            Interlocked.Increment(ref refCount);
        }

        /// <summary>
        /// Drops one reference; at zero the item is reset and returned to its pool. A release
        /// with no reference left is logged and ignored.
        /// </summary>
        public void Release()
        {
            var count = Interlocked.Decrement(ref refCount);
            if (count > 0)
                return;

            if (count < 0)
            {
                Interlocked.Exchange(ref refCount, 0);
                log.Write(LogLevel.ERROR, "{0} item {1} ({2}) released more times than referenced.", ownerName, itemId, GetType().Name);
                return;
            }

            Reset();
            pool?.Return(this);
        }

        internal void Initialize(IPoolReturn owner, string owningPoolName, int id, ILogger logger)
        {
            pool = owner;
            ownerName = owningPoolName;
            itemId = id;
            log = logger;
            OnInitialize();
        }

        internal void Take()
        {
            Interlocked.Exchange(ref refCount, 1);
        }
    }

    internal interface IPoolReturn
    {
        void Return(PoolItemRefCount item);
    }

    /// <summary>
    /// Pool of reference-counted items made on demand by a factory, at most capacity of them.
    /// Allocate reuses a returned item or makes a new one, and gives null when all capacity items
    /// are in use.
    /// </summary>
    public class Pool<T> : IPoolReturn, IDisposable where T : PoolItemRefCount
    {
        private readonly Func<T> factory;
        private int capacity;
        private readonly string ownerName;
        private readonly ConcurrentBag<T> free = new ConcurrentBag<T>();
        private readonly ILogger logger;
        private int itemCount;
        private int exhaustedLogged;
        private volatile bool disposed;

        public Pool(Func<T> factory, int capacity, string ownerName)
        {
            if (factory == null)
                throw new ArgumentNullException(nameof(factory));

            this.factory = factory;
            this.capacity = capacity;
            this.ownerName = ownerName;
            logger = TenantLocator.ResolveLog("Common.Pool");
        }

        /// <summary>
        /// How many items the pool has made.
        /// </summary>
        public int ItemCount
        {
            get { return Volatile.Read(ref itemCount); }
        }

        /// <summary>
        /// How many items the pool may make; set below the number already made, it makes no more.
        /// </summary>
        public int Capacity
        {
            get { return Volatile.Read(ref capacity); }
            protected set { Volatile.Write(ref capacity, value); }
        }

        public virtual T Allocate()
        {
            T item;
            if (!free.TryTake(out item))
            {
                var id = Interlocked.Increment(ref itemCount);
                if (id > Capacity)
                {
                    Interlocked.Decrement(ref itemCount);
                    if (Interlocked.Exchange(ref exhaustedLogged, 1) == 0)
                        logger.Write(LogLevel.ERROR, "Pool {0} is exhausted: all {1} items are in use.", ownerName, capacity);
                    return null;
                }

                item = factory();
                item.Initialize(this, ownerName, id, logger);
            }

            item.Take();
            return item;
        }

        void IPoolReturn.Return(PoolItemRefCount item)
        {
            if (disposed)
            {
                (item as IDisposable)?.Dispose();
                return;
            }

            Interlocked.Exchange(ref exhaustedLogged, 0);
            free.Add((T)item);
        }

        /// <summary>
        /// Disposes the items waiting in the pool; items still in use are disposed when released.
        /// </summary>
        public virtual void Dispose()
        {
            disposed = true;
            T item;
            while (free.TryTake(out item))
                (item as IDisposable)?.Dispose();
        }
    }
}
