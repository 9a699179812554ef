using System;

namespace JALNOBEX.NVR
{
    /// <summary>
    /// A media frame that can be written, headers first, into a native buffer.
    /// </summary>
    public interface IFrame
    {
        /// <summary>
        /// Bytes the frame takes when written: its headers and its media.
        /// </summary>
        int Size { get; }

        /// <summary>
        /// Writes the frame at buff and returns the number of bytes written.
        /// </summary>
        int WriteToBuffer(IntPtr buff, int buffSize);
    }
}
