using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

namespace JALNOBEX.Recording.Common.Files
{
    /// <summary>
    /// The exceptions FileStreamEx throws for a closed handle, a foreign or reused async result and
    /// a failed Win32 file call.
    /// </summary>
    internal static class __Error
    {
        internal static void FileNotOpen()
        {
            throw new ObjectDisposedException(null, "Cannot access a closed file.");
        }

        internal static void WrongAsyncResult()
        {
            throw new ArgumentException("The IAsyncResult did not come from the matching Begin method of this file.");
        }

        internal static void EndReadCalledTwice()
        {
            throw new ArgumentException("EndRead can be called only once for each asynchronous read.");
        }

        internal static void EndWriteCalledTwice()
        {
            throw new ArgumentException("EndWrite can be called only once for each asynchronous write.");
        }

        internal static void WinIOError()
        {
            WinIOError(Marshal.GetLastWin32Error(), string.Empty);
        }

        /// <summary>
        /// Throws an IOException with the Windows message of errorCode and its HRESULT
        /// (0x8007xxxx).
        /// </summary>
        internal static void WinIOError(int errorCode, string path)
        {
            var message = new Win32Exception(errorCode).Message;
            if (!string.IsNullOrEmpty(path))
                message += " : '" + path + "'";
            throw new IOException(message, unchecked((int)0x80070000) | (errorCode & 0xFFFF));
        }
    }
}
