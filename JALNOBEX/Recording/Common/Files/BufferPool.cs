/*
 * Keeps a pool of unmanaged buffers, each FilesUtils.BufferSize bytes long, and copies the pool's
 * ItemCount into an optional performance counter. The counter is set to zero at construction and
 * updated after every Allocate. At Dispose it is zeroed and then disposed, and only after that is
 * the pool itself disposed.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.PerformanceCounters;

namespace JALNOBEX.Recording.Common.Files
{
    public class BufferPool : Pool<IntPtrPoolBuffer>
    {
        #region Class Memebers
        
        private readonly IPerfCounter ferfCounter;
        #endregion
        
        public BufferPool(string ownerName, int size = 5000, IPerfCounter ferfCounter = null) : base(() => new IntPtrPoolBuffer(FilesUtils.BufferSize), size, ownerName)
        {
            this.ferfCounter = ferfCounter;
            ferfCounter?.Update(0);
        }
        
        public override IntPtrPoolBuffer Allocate()
        {
            var res = base.Allocate();
            ferfCounter?.Update(ItemCount);
            return res;
        }

        public override void Dispose()
        {
            ferfCounter?.Update(0);
            ((IDisposable)ferfCounter)?.Dispose();


            base.Dispose();
        }

        /// <summary>
        /// Gets the tenant's pool registered under "RecorderFileBuffPool"; the factory passed in
        /// builds one tied to the "FilesBuffers"/"Total" counter.
        /// </summary>
        public static BufferPool Resolve()
        {
            return TenantLocator.Resolve<BufferPool>("RecorderFileBuffPool", n =>
            {
                var counter = new PerfCounterInstance(TenantLocator.Resolve<PerfCountersNvr>(), "FilesBuffers", "Total");
                return new BufferPool("FileBuffer-IntPtrPool", ferfCounter: counter);
            });
        }
    }
}
