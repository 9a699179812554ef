using System;

namespace JALNOBEX.Recording.Common.Files
{
    /// <summary>
    /// Each value is a separate bit, so states can combine; Closed | Full is 0x30.
    /// </summary>
    [Flags]
    public enum FileStatusType
    {
        Opening = 0x1,
        Opened = 0x2,
        Ready = 0x4,
        Closing = 0x8,
        Closed = 0x10,
        Full = 0x20,
        Aborted = 0x40,
        /// <summary>
        /// To be closed: the last frame did not go into this file (it goes into a new one).
        /// </summary>
        NotWritten_Closing = 0x80,
        /// <summary>
        /// To be closed after a failed append, a time jump or an hour change.
        /// </summary>
        AppendError_Closing = 0x100
    }
}
