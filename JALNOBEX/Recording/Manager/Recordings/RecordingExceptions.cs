/*
 * Two exception types for recording failures: one records the frame size and buffer size involved,
 * the other carries no data and uses the default message.
 */
using System;

namespace JALNOBEX.Recording.Manager.Recordings
{

    public class RecordingBufferException : System.Exception
    {
        public int BufferSize { private set; get; }
        public int FrameSize { private set; get; }

        public RecordingBufferException(int frameSize, int bufferSize)
        {
            BufferSize = bufferSize;
            FrameSize = frameSize;
        }
    }

    public class RecordingNoStorageException : System.Exception
    {
        public RecordingNoStorageException()
        {
        }
    }
}
