/*
 * Owns a block of virtual memory allocated through Win32Wrap when constructed and released on
 * Dispose; Buffer holds its address.
 */
using System;
using JALNOBEX.Common.Win32;

namespace JALNOBEX.Recording.Common.Files.Buffers
{
    public class IntPtrBuffer : IDisposable
    {
        public IntPtr Buffer { get; }

        public IntPtrBuffer(int bufferSize)
        {
            Buffer = Win32Wrap.AllocateVirtualMem(bufferSize);
        }

        public void Dispose()
        {
            Win32Wrap.FreeVirtualMem(Buffer);
        }
    }
}
