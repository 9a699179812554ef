using System;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace JALNOBEX.Recording.Common.Files
{
    /// <summary>
    /// One overlapped read or write started by FileStreamEx: owns the NativeOverlapped that carries
    /// the file offset, records the error code and byte count the thread pool's completion port
    /// delivers, then wakes Wait and calls the caller's callback.
    /// </summary>
    internal sealed unsafe class FileStreamAsyncResult : IAsyncResult
    {
        /// <summary>
        /// Set to 1 by the first EndRead or EndWrite.
        /// </summary>
        internal int _EndXxxCalled;

        private readonly AsyncCallback userCallback;
        private readonly ManualResetEvent waitHandle = new ManualResetEvent(false);
        private NativeOverlapped* overlapped;
        private volatile bool isCompleted;

        internal FileStreamAsyncResult(int numBufferedBytes, IntPtr buffer, SafeFileHandle handle, long fileOffset,
            AsyncCallback userCallback, object stateObject, bool isWrite)
        {
            this.NumBytesRead = numBufferedBytes;
            this.userCallback = userCallback;
            this.AsyncState = stateObject;
            this.IsWrite = isWrite;

            // The buffer is unmanaged memory, so there is nothing to pin.
            var pack = new Overlapped((int)fileOffset, (int)(fileOffset >> 32), IntPtr.Zero, this);
            this.overlapped = pack.Pack(OnCompletion, null);
        }

        internal NativeOverlapped* OverLapped => this.overlapped;

        internal bool IsWrite { get; }

        internal int ErrorCode { get; private set; }

        internal int NumBytesRead { get; private set; }

        public object AsyncState { get; }

        public WaitHandle AsyncWaitHandle => this.waitHandle;

        public bool CompletedSynchronously => false;

        public bool IsCompleted => this.isCompleted;

        internal void Wait()
        {
            this.waitHandle.WaitOne();
        }

        internal void ReleaseNativeResource()
        {
            if (this.overlapped != null)
            {
                Overlapped.Free(this.overlapped);
                this.overlapped = null;
            }
        }

        private static void OnCompletion(uint errorCode, uint numBytes, NativeOverlapped* nativeOverlapped)
        {
            var result = (FileStreamAsyncResult)Overlapped.Unpack(nativeOverlapped).AsyncResult;
            result.ErrorCode = (int)errorCode;
            result.NumBytesRead += (int)numBytes;
            result.isCompleted = true;
            result.waitHandle.Set();
            result.userCallback?.Invoke(result);
        }
    }
}
