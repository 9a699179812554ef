namespace JALNOBEX.Common.Pool
{
    /// <summary>
    /// Main interface for the pool
    /// 
    /// Contains methods for interacting with the pool
    /// T = The type of object being pooled. Must be a class.
    /// </summary>
    public interface IPool<T> where T : class
    {        
        /// <summary>
        /// Get a item from the pool
        /// </summary>
        /// <returns>
        /// An item from the pool. If the pool is empty a new item is returned.
        /// </returns>
        T Get();

        /// <summary>
        /// Pushes a item back onto the pool
        /// </summary>
        /// <param name="item">
        /// The object to push back onto the pool.
        /// </param>
        void PushBack(T item);

        /// <summary>
        /// Pushes all items that are in use back onto the pool
        /// </summary>
        void PushBackAllTakenItems();

        /// <summary>
        /// Get the total number of items currently in the pool. (Items that are not in use)
        /// </summary>
        int ItemsCurrentlyInPool { get; }

        /// <summary>
        /// Get the total amount of items allocated by the pool. (Items that are in use + items that are not in use)
        /// </summary>
        int TotalItemsAllocatedInPool { get; }

        /// <summary>
        /// Get the number of items that are not in the pool.  Not pool are still allocated, but are being used by users.
        /// When the total number of items that are not in the pool = the max capacity, when will attempt to create a new item,
        /// and will become blocked until at least 1 item is put back into the pool, then a new item will be created/or returned.
        /// </summary>
        int ItemsNotInPool { get; }

        /// <summary>
        /// Set the maximum capacity that the pool is allowed to allocate. This can be changed dynamically at anytime
        /// even before all the items are taken back into the pool.  If you lower the capacity, the extra items will
        /// be removed when they are put back into the pool.
        /// </summary>
        int MaxCapacity { get; set; }
    }
}
