namespace JALNOBEX.Common.Types
{
    using System.Collections;
    using System.Collections.Generic;


    /// <summary>
    /// MoveNext goes forward and MovePrevious goes backward. Call ResetToEnd before iterating
    /// backward and check HasCurrent before reading Current.
    /// </summary>
    public interface IBidirectionalEnumerator<out T> : IEnumerator<T>
    {
        /// <summary>
        /// Returns true if there is a valid record to fetch. 
        /// Returns false if the enumaration has finished.
        /// </summary>
        bool HasCurrent { get; }

        /// <summary>
        /// Resets the enumaration to the the first element of the reverse enumaration
        /// </summary>
        void ResetToEnd();

        /// <summary>
        /// Moves to the next element of the collection for a reverse enumeration
        /// </summary>
        /// <returns>Returns true if has valid element, false if it's the end of the list</returns>
        bool MovePrevious();
    }
}
