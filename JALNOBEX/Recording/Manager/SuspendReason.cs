/*
 * Lists why a recording may be suspended, as bit flags, so several reasons can be set together and
 * tested one by one.
 */
using System;

namespace JALNOBEX.Recording.Manager
{
    [Flags]
    public enum SuspendReason
    {
        NONE               = 0,
        OFFLINE            = 1 << 0,
        SOURCE_DISABLED    = 1 << 1,
        NOSTORAGE          = 1 << 2, 
        ERROR              = 1 << 3,
        RECORDING_DISABLED = 1 << 4,
        RETRY              = 1 << 5,
        TRACK_UPDATE       = 1 << 6,
        Shutdown           = 1 << 7
    }
}
