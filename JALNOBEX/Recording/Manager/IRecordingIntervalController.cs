/*
 * Marks a recording interval started at a frame's time, then completed.
 */
using System;

namespace JALNOBEX.Recording.Manager
{
    public interface IRecordingIntervalController
    {
        void SetIntervalStarted(DateTime frameTime);
        void SetIntervalCompleted();
    }
}
