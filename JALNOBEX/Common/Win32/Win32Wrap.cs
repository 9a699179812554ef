/*
 * Exposes Windows API calls for opening files with CreateFile, reading, writing, locking and
 * sizing them through raw handles and overlapped structures, and allocating page-aligned memory
 * with VirtualAlloc. CreateFile turns managed FileAccess flags into native access bits before
 * calling CreateFileW. AllocateVirtualMem pairs with FreeVirtualMem to give buffers with the
 * alignment that unbuffered I/O requires. Most of the native calls use SetLastError, so after a
 * failed call Marshal.GetLastWin32Error gives the reason.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace JALNOBEX.Common.Win32
{
    /// <summary>
    /// Windows API calls (kernel32, shlwapi) for unbuffered overlapped file access and virtual
    /// memory buffers. Windows only: elsewhere the calls fail with DllNotFoundException or
    /// EntryPointNotFoundException.
    /// </summary>
    public static unsafe class Win32Wrap
    {
        /// <summary>
        /// This needs unchecked because 0x80000000 is larger than int.MaxValue. It is kept as a
        /// negative int with only the sign bit set, which is the bit pattern CreateFileW expects.
        /// </summary>
        private const int GENERIC_READ = unchecked((int)0x80000000);
        private const int GENERIC_WRITE = 0x40000000;
        private const int MEM_COMMIT = 0x1000;
        private const int MEM_RESERVE = 0x2000;
        private const int MEM_RELEASE = 0x8000;
        private const int PAGE_READWRITE = 0x04;

        [StructLayout(LayoutKind.Sequential)]
        public class SECURITY_ATTRIBUTES
        {
            /// <summary>
            /// The native side reads this size field to tell which version of the structure it was
            /// given, so it must hold the marshalled size.
            /// </summary>
            public int nLength = Marshal.SizeOf(typeof(SECURITY_ATTRIBUTES));
            public IntPtr lpSecurityDescriptor;
            public int bInheritHandle;
        }

        /// <summary>
        /// Opens a file with CreateFile; access is a FileAccess value and mode a FileMode (its
        /// numbers are those of the creation dispositions).
        /// </summary>
        public static SafeFileHandle CreateFile(string fileName, int access, FileShare share, SECURITY_ATTRIBUTES securityAttributes, FileMode mode, uint flagsAndAttributes, IntPtr templateFile)
        {
            // FileAccess.Read is 1, Write is 2 and ReadWrite is 3. ReadWrite therefore sets both
            // bits and gives GENERIC_READ | GENERIC_WRITE, while a value of 0 asks for no data
            // access.
            var desiredAccess = 0;
            if ((access & (int)FileAccess.Read) != 0)
                desiredAccess |= GENERIC_READ;
            if ((access & (int)FileAccess.Write) != 0)
                desiredAccess |= GENERIC_WRITE;

            // FileMode.Append (6) has no creation disposition with the same number.
            return NativeCreateFile(fileName, desiredAccess, share, securityAttributes, mode, flagsAndAttributes, templateFile);
        }

        [DllImport("kernel32.dll", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle NativeCreateFile(string fileName, int desiredAccess, FileShare shareMode, SECURITY_ATTRIBUTES securityAttributes, FileMode creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FlushFileBuffers(SafeFileHandle handle);

        /// <summary>
        /// Offsets and lengths are 64-bit values split into low and high 32-bit halves. The same
        /// halves must be passed to UnlockFile to release the region.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool LockFile(SafeFileHandle handle, int offsetLow, int offsetHigh, int countLow, int countHigh);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool UnlockFile(SafeFileHandle handle, int offsetLow, int offsetHigh, int countLow, int countHigh);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool SetEndOfFile(SafeFileHandle handle);

        /// <summary>
        /// This succeeds only for a process holding the manage-volume privilege.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool SetFileValidData(SafeFileHandle handle, long validDataLength);

        /// <summary>
        /// A nonzero result means success. With an overlapped structure the read may still be
        /// pending, which the last error reports.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int ReadFile(SafeFileHandle handle, byte* bytes, int numBytesToRead, IntPtr numBytesRead, NativeOverlapped* overlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int WriteFile(SafeFileHandle handle, byte* bytes, int numBytesToWrite, IntPtr numBytesWritten, NativeOverlapped* overlapped);

        /// <summary>
        /// The return value is the low 32 bits of the size, and highSize receives the high 32 bits.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int GetFileSize(SafeFileHandle handle, out int highSize);

        /// <summary>
        /// origin is 0, 1 or 2 for the start, the current position or the end of the file. The
        /// result is the low half of the new position, and the high half comes back through hi.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetFilePointer", SetLastError = true)]
        public static extern int SetFilePointerWin32(SafeFileHandle handle, int lo, int* hi, int origin);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr VirtualAlloc(IntPtr address, UIntPtr size, int allocationType, int protect);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool VirtualFree(IntPtr address, UIntPtr size, int freeType);

        [DllImport("shlwapi.dll", EntryPoint = "PathIsDirectoryEmptyW", CharSet = CharSet.Unicode)]
        private static extern bool PathIsDirectoryEmpty(string path);

        /// <summary>
        /// Committed read/write memory of the given size, page aligned as unbuffered file I/O
        /// needs; IntPtr.Zero when it cannot be had.
        /// </summary>
        public static IntPtr AllocateVirtualMem(int size)
        {
            // The size is cast to uint, and Windows rounds the allocation up to whole pages.
            return VirtualAlloc(IntPtr.Zero, (UIntPtr)(uint)size, MEM_COMMIT | MEM_RESERVE, PAGE_READWRITE);
        }

        public static void FreeVirtualMem(IntPtr address)
        {
            // MEM_RELEASE requires a size of zero and frees the whole region that VirtualAlloc
            // returned.
            if (address != IntPtr.Zero)
                VirtualFree(address, UIntPtr.Zero, MEM_RELEASE);
        }

        /// <summary>
        /// True when the folder has no files and no folders.
        /// </summary>
        public static bool isPathEmpty(string path)
        {
            return PathIsDirectoryEmpty(path);
        }
    }
}
