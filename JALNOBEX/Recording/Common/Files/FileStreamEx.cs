/*
 * Wraps a raw Win32 file handle opened for overlapped I/O, optionally without system caching, and
 * runs reads and writes through it asynchronously at explicit file offsets. Open must run first:
 * it creates the folder, opens the handle and binds it to the thread pool so that completions
 * arrive there. Each BeginRead or BeginWrite builds a FileStreamAsyncResult around the caller's
 * unmanaged buffer and starts the native call. The matching End call waits for the operation,
 * frees its native resource and raises any Win32 error. Seeking, sizing, locking and flushing act
 * on the same handle, and the static constructor enables the volume-management privilege that
 * SetFileValidData needs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
using JALNOBEX.Common.Win32;
using ProcessPrivileges;

namespace JALNOBEX.Recording.Common.Files
{
    public class FileStreamEx
    {
        /// <summary>
        /// unchecked is needed because 0x80000000 is above int.MaxValue.
        /// </summary>
        internal const int GENERIC_READ = unchecked((int) 0x80000000);
        internal const int ERROR_BROKEN_PIPE = 109;
        internal const int ERROR_NO_DATA = 232;

        private SafeFileHandle _handle;

        private const int FILE_ATTRIBUTE_NORMAL = 0x00000080;
        private const int FILE_ATTRIBUTE_ENCRYPTED = 0x00004000;
        private const int FILE_FLAG_OVERLAPPED = 0x40000000;
        private const uint FILE_FLAG_NO_BUFFERING = 0x20000000;
        private const uint FILE_FLAG_WRITE_THROUGH = 0x80000000;
        private const uint FILE_ATTRIBUTE_HIDDEN = 0x00000002;
        private const uint FILE_ATTRIBUTE_READONLY = 0x00000001;
        private const uint FILE_ATTRIBUTE_SYSTEM = 0x00000004;
        private const int GENERIC_WRITE = 0x40000000;
        private const int FILE_BEGIN = 0;
        private const int FILE_CURRENT = 1;
        private const int FILE_END = 2;
        private const int ERROR_HANDLE_EOF = 38;
        private const int ERROR_INVALID_PARAMETER = 87;
        private const int ERROR_IO_PENDING = 997;
        private static PrivilegeEnabler privilegeEnabler;

        /// <summary>
        /// Runs once, before first use. ManageVolume is the privilege Windows requires for the
        /// SetFileValidData call in SetLengthCore.
        /// </summary>
        static FileStreamEx()
        {
            if (privilegeEnabler == null) {
                privilegeEnabler = new PrivilegeEnabler(Process.GetCurrentProcess());
                privilegeEnabler.EnablePrivilege(Privilege.ManageVolume);
            }
        }

        protected void Dispose()
        {
            // A null or already closed handle is left alone, so repeated Close calls do nothing
            // further.
            if ((_handle != null) && !_handle.IsClosed) {
                _handle.Dispose();
            }
        }

        [SecuritySafeCritical]
        [TargetedPatchingOptOut("Performance critical to inline this type of method across NGen image boundaries")]
        public void Flush()
        {
            Win32Wrap.FlushFileBuffers(_handle);
        }

        [SecuritySafeCritical, HostProtection(ExternalThreading = true)]
        public IAsyncResult BeginRead(IntPtr buffer, long fileOffset, int numBytes, AsyncCallback userCallback,
            object stateObject)
        {
            if (fileOffset < 0) {
                throw new ArgumentOutOfRangeException("fileOffset", "ArgumentOutOfRange_NeedNonNegNum");
            }
            if (numBytes < 0) {
                throw new ArgumentOutOfRangeException("numBytes", "ArgumentOutOfRange_NeedNonNegNum");
            }
            if (_handle.IsClosed) {
                __Error.FileNotOpen();
            }
            // Offset 0 means the read lands at buffer itself. With an overlapped handle the file
            // pointer is not used; the position travels with the FileStreamAsyncResult instead.
            return BeginReadCore(buffer, 0, numBytes, fileOffset, userCallback, stateObject, 0);
        }

        /// <summary>
        /// Reports through taskComplition instead of returning. The byte count goes to SetResult,
        /// and every failure goes to SetException, so nothing is thrown to the caller; this covers
        /// a null or wrong result, a second End call and a Win32 error.
        /// </summary>
        [SecuritySafeCritical]
        public void EndRead(IAsyncResult asyncResult, TaskCompletionSource<int> taskComplition)
        {
            try {
                if (asyncResult == null) {
                    throw new ArgumentNullException("asyncResult");
                }
                var fileStreamAsyncResult = asyncResult as FileStreamAsyncResult;
                if ((fileStreamAsyncResult == null) || fileStreamAsyncResult.IsWrite) {
                    __Error.WrongAsyncResult();
                }
                // CompareExchange moves the flag from 0 to 1 atomically, so only the first End
                // call for an operation gets through; a second call sees 1 and fails.
                if (1 == Interlocked.CompareExchange(ref fileStreamAsyncResult._EndXxxCalled, 1, 0)) {
                    __Error.EndReadCalledTwice();
                }
                // Blocks until the overlapped read completes. The native resource is freed only
                // afterwards, since the system may use it until completion.
                fileStreamAsyncResult.Wait();
                fileStreamAsyncResult.ReleaseNativeResource();

                if (fileStreamAsyncResult.ErrorCode != 0) {
                    __Error.WinIOError(fileStreamAsyncResult.ErrorCode, string.Empty);
                }
                taskComplition.SetResult(fileStreamAsyncResult.NumBytesRead);
            }
            catch (Exception e) {
                taskComplition.SetException(e);
            }

        }

        [SecuritySafeCritical, HostProtection(ExternalThreading = true)]
        public IAsyncResult BeginWrite(IntPtr buffer, int offset, int numBytes, long fileOffset,
            AsyncCallback userCallback, object stateObject)
        {
            if (offset < 0) {
                throw new ArgumentOutOfRangeException("offset", "ArgumentOutOfRange_NeedNonNegNum");
            }
            if (numBytes < 0) {
                throw new ArgumentOutOfRangeException("numBytes", "ArgumentOutOfRange_NeedNonNegNum");
            }
            try {
                if (_handle.IsClosed) {
                    __Error.FileNotOpen();
                }
                return BeginWriteCore(buffer, offset, numBytes, fileOffset, userCallback, stateObject);
            }
            catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Unlike EndRead, errors here are thrown to the caller; on success the same asyncResult is
        /// handed back.
        /// </summary>
        [SecuritySafeCritical]
        public IAsyncResult EndWrite(IAsyncResult asyncResult)
        {
            if (asyncResult == null) {
                throw new ArgumentNullException("asyncResult");
            }
            var fileStreamAsyncResult = asyncResult as FileStreamAsyncResult;
            if ((fileStreamAsyncResult == null) || !fileStreamAsyncResult.IsWrite) {
                __Error.WrongAsyncResult();
            }

            if (1 == Interlocked.CompareExchange(ref fileStreamAsyncResult._EndXxxCalled, 1, 0)) {
                __Error.EndWriteCalledTwice();
            }
            fileStreamAsyncResult.Wait();
            fileStreamAsyncResult.ReleaseNativeResource();
            if (fileStreamAsyncResult.ErrorCode == 0) {
                return asyncResult;
            }
            __Error.WinIOError(fileStreamAsyncResult.ErrorCode, string.Empty);
            return asyncResult;
        }

        [SecuritySafeCritical]
        public virtual void Lock(long position, long length)
        {
            if (position < 0L || length < 0L) {
                throw new ArgumentOutOfRangeException(position < 0L ? "position" : "length");
            }
            if (_handle.IsClosed) {
                __Error.FileNotOpen();
            }
            // 64-bit values are split into 32-bit halves: position 0x1_0000_0010 becomes low 0x10
            // and high 1.
            if (!Win32Wrap.LockFile(_handle, (int) position, (int) (position >> 32), (int) length, (int) (length >> 32))) {
                __Error.WinIOError();
            }
        }

        [SecuritySafeCritical]
        public virtual void Unlock(long position, long length)
        {
            if (position < 0L || length < 0L) {
                throw new ArgumentOutOfRangeException(position < 0L ? "position" : "length");
            }
            if (_handle.IsClosed) {
                __Error.FileNotOpen();
            }
            // Win32 unlocks only a region matching an earlier Lock exactly, so position and length
            // must be the same as that call's.
            if (
                !Win32Wrap.UnlockFile(_handle, (int) position, (int) (position >> 32), (int) length, (int) (length >> 32))) {
                __Error.WinIOError();
            }
        }

        public void Close()
        {
            Dispose();
        }

        public void Open(string fileName, FileMode mode, FileAccess access, bool useNoBuffering = true)
        {
            var dir = Path.GetDirectoryName(fileName);

            if (!Directory.Exists(dir)) {
                Directory.CreateDirectory(dir); 
            }
            // FILE_FLAG_NO_BUFFERING bypasses the system cache, and Windows then requires buffer
            // addresses, file offsets and transfer sizes aligned to the volume sector size.
            if (useNoBuffering) {
                _handle = Win32Wrap.CreateFile(fileName, (int)access, FileShare.ReadWrite, new Win32Wrap.SECURITY_ATTRIBUTES(), mode, FILE_FLAG_NO_BUFFERING | FILE_ATTRIBUTE_NORMAL | FILE_FLAG_OVERLAPPED, (IntPtr)0);
            }
            else {
                _handle = Win32Wrap.CreateFile(fileName, (int)access, FileShare.ReadWrite, new Win32Wrap.SECURITY_ATTRIBUTES(), mode, FILE_ATTRIBUTE_NORMAL | FILE_FLAG_OVERLAPPED, (IntPtr)0);
            }
            
            // A failed CreateFile shows up as an invalid handle; the Win32 error code is put into
            // the message.
            if (_handle.IsInvalid) {
                var error = Marshal.GetLastWin32Error();
                throw new Exception("Failed to create file Win Error " + error.ToString());
            }

            bool flag = false;
            try {
                // Binding attaches the handle to the thread pool's I/O completion port, which is
                // how overlapped completions reach the callbacks.
                flag = ThreadPool.BindHandle(_handle);
            }
            catch (ApplicationException) {
                throw new ArgumentException("Arg_HandleNotAsync");
            }

            if (!flag) {
                throw new IOException("IO.IO_BindHandleFailed");
            }
        }

        [SecuritySafeCritical]
        private long SeekCore(long offset, SeekOrigin origin)
        {
            int errorCode = 0;
            long num = SetFilePointer(_handle, offset, origin, out errorCode);
            if (num == -1) {
                // Error 6 is the Win32 invalid-handle code. The handle is disposed before the
                // error is raised, so later calls find it closed.
                if (errorCode == 6) {
                    _handle.Dispose();
                }
                __Error.WinIOError(errorCode, string.Empty);
            }
            return num;
        }

        public void SetLength(long value)
        {
            if (value < 0L) {
                throw new ArgumentOutOfRangeException("value", "ArgumentOutOfRange_NeedNonNegNum");
            }
            if (_handle.IsClosed) {
                __Error.FileNotOpen();
            }
            SetLengthCore(value);
        }

        private void SetLengthCore(long value)
        {
            // SetEndOfFile cuts or extends the file at the current file pointer, not at value, so
            // the pointer has to be moved there first, for example SetFilePos(value) then
            // SetLength(value).
            if (!Win32Wrap.SetEndOfFile(_handle)) {
                int lastWin32Error = Marshal.GetLastWin32Error();
                // Win32 error 87 (invalid parameter) is mapped to an out-of-range length.
                if (lastWin32Error == ERROR_INVALID_PARAMETER) {
                    throw new ArgumentOutOfRangeException("value", "ArgumentOutOfRange_FileLengthTooBig");
                }
                __Error.WinIOError(lastWin32Error, string.Empty);
            }
            // Marks the bytes up to value as valid so Windows does not zero-fill them on later
            // writes. A failure here is read and then ignored, and the length change stays in
            // place.
            if (!Win32Wrap.SetFileValidData(_handle, value)) {
                Marshal.GetLastWin32Error();
            }
        }

        [SecuritySafeCritical]
        private unsafe FileStreamAsyncResult BeginReadCore(IntPtr buffer, int offset, int numBytes, long fileOffset,
            AsyncCallback userCallback, object stateObject, int numBufferedBytesRead)
        {
            // numBufferedBytesRead is carried into the result; BeginRead always passes 0.
            FileStreamAsyncResult asyncResult = new FileStreamAsyncResult(numBufferedBytesRead, buffer, _handle, fileOffset,
                userCallback, stateObject, false);
            try {
                ReadFileNative(_handle, buffer, offset, numBytes, asyncResult.OverLapped);
            }
            catch {
                // If the native call throws, no End call will ever see this result, so its native
                // resource is freed here before rethrowing.
                asyncResult.ReleaseNativeResource();
                throw;
            }
            return asyncResult;
        }

        [SecuritySafeCritical]
        private unsafe FileStreamAsyncResult BeginWriteCore(IntPtr buffer, int offset, int numBytes, long fileOffset,
            AsyncCallback userCallback, object stateObject)
        {
            var asyncResult = new FileStreamAsyncResult(0, buffer, _handle, fileOffset, userCallback, stateObject, true);
            try {
                WriteFileNative(_handle, buffer, offset, numBytes, asyncResult.OverLapped);
            }
            catch {
                asyncResult.ReleaseNativeResource();
                throw;
            }
            return asyncResult;
        }

        [SecurityCritical]
        private unsafe void ReadFileNative(SafeFileHandle handle, IntPtr buffer, int offset, int count,
            NativeOverlapped* overlapped)
        {
            // A zero return with ERROR_IO_PENDING means the read is queued and finishes later; any
            // other error is thrown at once. The byte-count pointer is null because an overlapped
            // handle reports the count on completion.
            if (Win32Wrap.ReadFile(handle, (byte*) (buffer + offset), count, IntPtr.Zero, overlapped) == 0) {
                int errorCode = Marshal.GetLastWin32Error();
                if (errorCode != ERROR_IO_PENDING) {
                    __Error.WinIOError(errorCode, string.Empty);
                }
            }
        }

        [SecurityCritical]
        private unsafe void WriteFileNative(SafeFileHandle handle, IntPtr buffer, int offset, int count,
            NativeOverlapped* overlapped)
        {
            // Same pending-versus-failure rule as ReadFileNative, applied to writes.
            if (Win32Wrap.WriteFile(handle, (byte*) (buffer + offset), count, IntPtr.Zero, overlapped) == 0) {
                int errorCode = Marshal.GetLastWin32Error();
                if (errorCode != ERROR_IO_PENDING) {
                    __Error.WinIOError(errorCode, string.Empty);
                }
            }
        }


        [SecuritySafeCritical]
        public void SetFilePos(long value)
        {
            // Overlapped transfers carry their own offsets, so the file pointer set here matters
            // mainly for SetLength.
            SeekCore(value, SeekOrigin.Begin);
        }

        public long Seek(long offset, SeekOrigin origin)
        {
            return SeekCore(offset, origin);
        }

        public long GetFileSize()
        {
            int hi;
            // The low 32 bits come back as the result and the high 32 bits in hi.
            uint lo = (uint)Win32Wrap.GetFileSize(_handle, out hi);
            // hi 1 and lo 0x10 give 0x1_0000_0010.
            return ((long)hi << 32) | lo;
        }


        [SecurityCritical]
        internal static unsafe long SetFilePointer(SafeFileHandle handle, long offset, SeekOrigin origin, out int hr)
        {
            hr = 0;
            int lo = (int) offset;
            // hi is passed by pointer and receives the high half of the new position on return.
            int hi = (int) (offset >> 32);

            int ret = Win32Wrap.SetFilePointerWin32(handle, lo, &hi, (int) origin);
            // -1 is also a valid low half (0xFFFFFFFF), so only a non-zero last error marks
            // failure. For example, position 0x1_FFFF_FFFF returns ret -1 with hi 1 and error 0,
            // and comes back as 0x1FFFFFFFF.
            if (ret == -1) {
                if ((hr = Marshal.GetLastWin32Error()) != 0) {
                    return -1;
                }
            }
            // Casting ret to uint keeps the low half from being sign-extended over hi.
            return ((long) ((ulong) hi) << 32) | ((uint) ret);
        }
    }
}
