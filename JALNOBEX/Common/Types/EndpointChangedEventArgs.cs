/*
 * Event data holding the endpoint before and after a change, both fixed at construction and
 * read-only afterwards.
 */
using System;

namespace JALNOBEX.Common.Types
{
    /// <summary>
    /// Encapsulates data about Endpoint changed event.
    /// </summary>
    public class EndPointChangedEventArgs : EventArgs
    {
        public EndPoint OldEndPoint { get; }
        public EndPoint NewEndPoint { get; }

        /// <summary>
        /// Internal, so only this assembly raises it; ConnectionData.UpdateHost passes null as old
        /// when no endpoint was set yet.
        /// </summary>
        internal EndPointChangedEventArgs(EndPoint old, EndPoint @new)
        {
            OldEndPoint = old;
            NewEndPoint = @new;
        }
    }
}
