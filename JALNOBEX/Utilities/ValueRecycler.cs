/*
 * Hands out one shared value per key while something still holds it. Entries keep only weak
 * references, so an unused value can be collected and is rebuilt by the factory on the next
 * request. Every ratio-th GetValue schedules a background Clean that removes keys whose target is
 * gone, and the lock keeps GetValue and Clean from running at once.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using JALNOBEX.Log;

namespace JALNOBEX.Utilities
{
    public class ValueRecycler<Key, Value> where Value : class
    {
        private object @lock = new object();
        private uint ratio;
        private ulong enters;
        private readonly ConcurrentDictionary<Key, WeakReference<Value>> values = new ConcurrentDictionary<Key, WeakReference<Value>>();
        private Func<Value> factory;

        public ValueRecycler(Func<Value> valueFactory ,uint garbageCollectionRatio = 10)
        {
            this.factory = valueFactory;
            this.ratio = garbageCollectionRatio;
        }

        public Value GetValue(Key key)
        {
            lock (@lock)
            {
                var vr = this.values.GetOrAdd(key, (k) => new WeakReference<Value>(this.factory()));
                // A value made by GetOrAdd is held only weakly, so it may already be gone here; a
                // new one is then stored in the same reference.
                if (!vr.TryGetTarget(out Value value))
                {
                    value = this.factory();
                    vr.SetTarget(value);
                }

                // With ratio 10, calls 10, 20 and 30 each schedule a sweep; a ratio of 0 makes
                // this modulo throw.
                if ((++this.enters) % ratio == 0)
                {
                    Task.Run(() => Clean()).LogIfFault(LogLevel.DEBUG, "ValueRecycler - GetValue");
                }

                return value;
            }
        }

        private void Clean()
        {
            lock( @lock )
            this.values.ForEach( pair =>
            {
                if( pair.Value.TryGetTarget( out Value value ) == false )
                {
                    this.values.TryRemove( pair.Key, out var vr );
                }
            } );
        }
    }
}
