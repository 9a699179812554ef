/*
 * Exercises the reference-counted pool and smart-pointer dictionary, a filter chain, a three-part
 * key, the run-start marker and a stream performance counter. The pool tests rest on one rule: an
 * item's count rises with each extra reference and falls with each Release, and only the release
 * that reaches zero resets the item and returns it for the next Allocate.
 */
using System;
using System.Collections.Generic;
using JALNOBEX.Common;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.PerformanceCounters;
using JALNOBEX.Common.Utilities;
using Xunit;

namespace JALNOBEX.Tests.Common
{
    public class PoolTests
    {
        /// <summary>
        /// Counts Reset calls so a test can see when the pool recycles the item.
        /// </summary>
        private class Item : PoolItemRefCount
        {
            public int Resets;
            public override void Reset() { Resets++; }
        }

        [Fact]
        public void AnItemGoesBackToThePoolOnlyWithItsLastRelease()
        {
            var pool = new Pool<Item>(() => new Item(), 2, "Tests");
            var item = pool.Allocate();
            // Allocate leaves a count of 1; this raises it to 2, so two releases are needed before
            // the item returns.
            item.AddReference();

            item.Release();
            Assert.Equal(1, item.RefCount);
            Assert.Equal(0, item.Resets);

            item.Release();
            Assert.Equal(0, item.RefCount);
            Assert.Equal(1, item.Resets);
            // The recycled item is handed out again instead of a new one being made.
            Assert.Same(item, pool.Allocate());
            Assert.Equal(1, pool.ItemCount);
        }

        [Fact]
        public void AnExhaustedPoolGivesNullUntilAnItemIsReleased()
        {
            var pool = new Pool<Item>(() => new Item(), 2, "Tests");
            var first = pool.Allocate();
            var second = pool.Allocate();

            Assert.NotSame(first, second);
            // With both of the two items out, Allocate returns null instead of throwing or growing
            // the pool.
            Assert.Null(pool.Allocate());

            second.Release();
            Assert.Same(second, pool.Allocate());
        }

        [Fact]
        public void SmartPointerDictionaryCreatesOnceAndRemovesWithTheLastRelease()
        {
            var streams = new SmartPointerDictionary<string, object>();
            var created = 0;
            Func<object> factory = () => { created++; return new object(); };

            object first, second;
            // The first add calls the factory; the second finds the entry, hands back the same
            // object and counts a second reference.
            Assert.True(streams.TryAddValue("cam", factory, out first));
            Assert.False(streams.TryAddValue("cam", factory, out second));
            Assert.Same(first, second);
            Assert.Equal(1, created);

            // The first release leaves one reference and returns false; the second removes the
            // entry, so the lookup then fails.
            Assert.False(streams.TryRelease("cam"));
            Assert.True(streams.TryRelease("cam"));
            Assert.False(streams.TryGetValue("cam", out first));
        }

        [Fact]
        public void AChainPassesItemsThroughItsFiltersToTheTermination()
        {
            var received = new List<int>();
            var first = new EvenFilter();
            first.SetSuccessor(new Chain<int>()).SetTermination(received.Add);

            for (var i = 1; i <= 4; i++)
                first.Process(i);

            // Odd items stop at the filter; 2 and 4 pass the chain to the termination in order.
            Assert.Equal(new[] { 2, 4 }, received);
        }

        private class EvenFilter : BaseChainFilter<int>
        {
            public override bool EvaluateCondition(int item) { return item % 2 == 0; }
        }

        [Fact]
        public void ComplexKeysWithEqualPartsAreEqual()
        {
            var a = new ComplexKey<int, string, Guid>(1, "x", Guid.Empty);
            var b = new ComplexKey<int, string, Guid>(1, "x", Guid.Empty);

            Assert.Equal(a, b);
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            Assert.NotEqual(a, new ComplexKey<int, string, Guid>(1, "y", Guid.Empty));
        }

        [Fact]
        public void ContiguesMarkerKeepsTheRunStartUntilReset()
        {
            var marker = new ContiguesMarker();
            var t0 = new DateTime(2020, 1, 1, 0, 0, 0);

            // The first call starts the run at t0; a later call returns that start, not its own
            // time, until Reset.
            Assert.Equal(t0, marker.SetOnce(t0));
            Assert.Equal(t0, marker.SetOnce(t0.AddSeconds(1)));

            marker.Reset();
            Assert.Equal(t0.AddSeconds(2), marker.SetOnce(t0.AddSeconds(2)));
        }

        [Fact]
        public void AStreamCounterCountsAndIsRemovedWithoutThrowing()
        {
            var counter = new PerfCounterInstance(TenantLocator.Resolve<PerfCountersInStream>(), "FPS", "Tests-" + Guid.NewGuid(), true);

            counter.Increment(5);
            counter.Update(3);
            counter.Dispose();
            // The test passes when no call throws, including Increment after Dispose.
            counter.Increment(1);
        }
    }
}
