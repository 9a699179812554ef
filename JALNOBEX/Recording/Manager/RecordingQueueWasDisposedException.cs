/*
 * Exception with only a parameterless constructor and no message.
 */
using System;

namespace JALNOBEX.Recording.Manager
{
    public class RecordingQueueWasDisposedException : Exception
    {
        public RecordingQueueWasDisposedException() { }
    }
}
