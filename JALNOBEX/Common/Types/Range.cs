namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Represents a value range.
    /// </summary>
    /// <typeparam name="T">The type T.</typeparam>
    public class Range<T>
    {
        /// <summary>
        /// Gets or sets the minimum.
        /// </summary>
        /// <value>
        /// The minimum.
        /// </value>
        public T Minimum { get; set; }

        /// <summary>
        /// Gets or sets the maximum.
        /// </summary>
        /// <value>
        /// The maximum.
        /// </value>
        public T Maximum { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Range{T}"/> class.
        /// </summary>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The maximum.</param>
        public Range(T min, T max)
        {
            // No check that min is less than or equal to max, so a reversed range is stored as
            // given.
            this.Minimum = min;
            this.Maximum = max;
        }
    }
}
