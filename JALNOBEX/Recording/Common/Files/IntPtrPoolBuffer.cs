/*
 * Holds one block of virtual memory of the size given at construction and exposes its pointer to
 * pooled users. The block is freed only by Dispose. Reset does nothing, so a reused item keeps the
 * same memory.
 */
using System;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Win32;
using JALNOBEX.Log;

namespace JALNOBEX.Recording.Common.Files
{
    public class IntPtrPoolBuffer : PoolItemRefCount, IDisposable
    {
        public IntPtr buffer { get; private set; }

        private readonly int bufferSize;

        public IntPtrPoolBuffer(int bufferSize)
        {
            this.bufferSize = bufferSize;
            buffer = Win32Wrap.AllocateVirtualMem(bufferSize);            
        }

        protected override void OnInitialize()
        {
            // The memory figure is in whole MiB using int arithmetic, for example itemId 4 and
            // bufferSize 1048576 gives 4.
            log.Write(LogLevel.Debug, string.Format("IntPtrPoolBuffer : {0} - create {1} totalMem {2} Mega", ownerName, itemId, itemId * bufferSize / (1024 * 1024)));
        }

        public override void Reset()
        {
        }

        public void Dispose()
        {
            Win32Wrap.FreeVirtualMem(buffer);
        }
    }
}
