namespace JALNOBEX.Common.Pool
{
    /// <summary>
    /// Enum defining the type of pool to create
    /// </summary>
    public enum PoolType
    {
        /// <summary>
        /// Thread unsafe pool - A group of shared instance pool that share the same concurrent collection that is not synchronized.
        /// </summary>
        RegularPool,

        /// <summary>
        /// Thread safe pool - A group of shared instance pool that share the same concurrent collection that is
        /// synchronized by the concurrent collection.
        /// </summary>
        ConcurrentPool
    }
}
