/*
 * Checks which calls to StatisticsManager's static sampler getters return the same sampler:
 * incoming and recording bit-rate samplers are kept per source and media type, motion samplers per
 * source, and one outgoing sampler is shared.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using JALNOBEX.NVR.Common;
using JALNOBEX.NVR.Types.Statistics;
using Xunit;

namespace JALNOBEX.Tests.Dal
{
    /// <summary>
    /// StatisticsManager keeps one sampler per source and kind of statistic, so everything that
    /// streams from the same source adds to the same numbers.
    /// </summary>
    public class StatisticsManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test registers a fresh
        /// manager with the locator, and Dispose stops it afterwards.
        /// </summary>
        private readonly StatisticsManager manager = TenantLocator.Register(new StatisticsManager());

        [Fact]
        public void TheSameSourceAndMediaGetTheSameIncomingSampler()
        {
            Guid source = Guid.NewGuid();

            Assert.Same(StatisticsManager.GetIncomingBRSampler(source, MediaType.VIDEO), StatisticsManager.GetIncomingBRSampler(source, MediaType.VIDEO));
            Assert.NotSame(StatisticsManager.GetIncomingBRSampler(source, MediaType.VIDEO), StatisticsManager.GetIncomingBRSampler(Guid.NewGuid(), MediaType.VIDEO));
        }

        [Fact]
        public void AudioAndVideoOfOneSourceAreCountedApart()
        {
            Guid source = Guid.NewGuid();

            // One source with two media types still gets two samplers, for the incoming and for
            // the recording kind alike.
            Assert.NotSame(StatisticsManager.GetIncomingBRSampler(source, MediaType.VIDEO), StatisticsManager.GetIncomingBRSampler(source, MediaType.AUDIO));
            Assert.NotSame(StatisticsManager.GetRecordingBRSampler(source, MediaType.VIDEO), StatisticsManager.GetRecordingBRSampler(source, MediaType.AUDIO));
        }

        [Fact]
        public void IncomingAndRecordedBitRatesOfOneSourceAreCountedApart()
        {
            Guid source = Guid.NewGuid();

            BitRateAgrigator incoming = StatisticsManager.GetIncomingBRSampler(source, MediaType.VIDEO);
            BitRateAgrigator recording = StatisticsManager.GetRecordingBRSampler(source, MediaType.VIDEO);

            Assert.NotSame(incoming, recording);
            // Asking again for the recording sampler returns the first one, so a second request
            // does not create another.
            Assert.Same(recording, StatisticsManager.GetRecordingBRSampler(source, MediaType.VIDEO));
        }

        [Fact]
        public void MotionHasOneSamplerPerSourceAndOutgoingOneForAll()
        {
            Guid source = Guid.NewGuid();

            Assert.Same(StatisticsManager.GetMotionSampler(source), StatisticsManager.GetMotionSampler(source));
            Assert.NotSame(StatisticsManager.GetMotionSampler(source), StatisticsManager.GetMotionSampler(Guid.NewGuid()));
            // The outgoing getter takes no source, and repeated calls return one shared sampler.
            Assert.Same(StatisticsManager.GetOutgoingBRSampler(), StatisticsManager.GetOutgoingBRSampler());
        }

        public void Dispose()
        {
            // Stops the manager before disposing it, once after each test.
            manager.Stop();
            manager.Dispose();
        }
    }
}
