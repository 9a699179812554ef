using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using JALNOBEX.Log;

namespace JALNOBEX.Common.Dispatch
{
    /// <summary>
    /// Hands values to onDispatch off the caller's thread, one at a time per key and in order.
    /// Values that arrive for a key while its previous one is still being handled are merged:
    /// only the newest is handled next, so rapid changes (e.g. imaging settings) end in the last
    /// one. A failing handler is logged and does not stop later values.
    /// </summary>
    public class AsyncKeyValueAsyncDispatcher<TKey, TValue>
    {
        private class Slot
        {
            public TValue Pending;
            public bool HasPending;
            public bool Running;
        }

        private readonly ConcurrentDictionary<TKey, Slot> slots = new ConcurrentDictionary<TKey, Slot>();
        private readonly ILogger logger = TenantLocator.ResolveLog("Common.Dispatch");

        public event Func<TKey, TValue, Task> onDispatch;

        public void Dispatch(TKey key, TValue value)
        {
            var slot = slots.GetOrAdd(key, k => new Slot());
            lock (slot)
            {
                slot.Pending = value;
                slot.HasPending = true;
                if (slot.Running)
                    return;
                slot.Running = true;
            }

            Task.Run(() => Run(key, slot));
        }

        private async Task Run(TKey key, Slot slot)
        {
            while (true)
            {
                TValue value;
                lock (slot)
                {
                    if (!slot.HasPending)
                    {
                        slot.Running = false;
                        return;
                    }
                    value = slot.Pending;
                    slot.Pending = default(TValue);
                    slot.HasPending = false;
                }

                try
                {
                    var handler = onDispatch;
                    if (handler != null)
                        await handler(key, value).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    logger.Error($"AsyncKeyValueAsyncDispatcher<{typeof(TKey).Name}, {typeof(TValue).Name}> - dispatch failed. ", ex);
                }
            }
        }
    }
}
