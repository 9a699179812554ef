using System;
using System.IO;
using JALNOBEX.Recording.Common.Volumes;
using Xunit;

namespace JALNOBEX.Tests.Recording
{
    /// <summary>
    /// The reserve of a volume: the space it holds for recording files not yet made.
    /// </summary>
    public class VolumeReserveTests : IDisposable
    {
        private readonly string volumePath = Path.Combine(Path.GetTempPath(), "reserve-" + Guid.NewGuid());

        public void Dispose()
        {
            if (Directory.Exists(this.volumePath))
                Directory.Delete(this.volumePath, true);
        }

        [Fact]
        public void EachNewFileTakesItsSizeOutOfTheReserveUntilTheVolumeIsFull()
        {
            long released;
            Assert.False(VolumeReserve.ExistsFile(this.volumePath, out released));

            using (var reserve = new VolumeReserve(this.volumePath))
            {
                Assert.True(reserve.NoReserve);
                reserve.ReserveSize = 3000;
                Assert.False(reserve.NoReserve);

                Assert.True(reserve.ReduceReserveSpace(1000));
                Assert.Equal(2000, reserve.ReserveSize);

                // The last file takes what is left, even when that is less than its size.
                Assert.True(reserve.ReduceReserveSpace(5000));
                Assert.True(reserve.NoReserve);
                Assert.False(reserve.ReduceReserveSpace(1000));
            }
        }

        [Fact]
        public void TheReserveLeftIsWhatAShrinkCanGiveBack()
        {
            using (var reserve = new VolumeReserve(this.volumePath))
                reserve.ReserveSize = 4096;

            long released;
            Assert.True(VolumeReserve.ExistsFile(this.volumePath, out released));
            Assert.Equal(4096, released);
        }
    }
}
