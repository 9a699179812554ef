/*
 * Builds a track folder with three date subfolders, initializes the handler on it and pops two
 * dates; the second folder, the date last taken, must then still be reported as the oldest. The
 * folder path is random for each test and is deleted on dispose.
 */
using System;
using System.IO;
using JALNOBEX.Recording.Common.Repository;
using Xunit;

namespace JALNOBEX.Tests.Recording
{
    /// <summary>
    /// The date folders of a track, handed out oldest first as the track's files are consumed.
    /// </summary>
    public class DateRepositoryTests : IDisposable
    {
        private readonly string trackPath = Path.Combine(Path.GetTempPath(), "track-" + Guid.NewGuid());

        public void Dispose()
        {
            Directory.Delete(this.trackPath, true);
        }

        [Fact]
        public void TheOldestDateIsTheDateLastTakenForConsuming()
        {
            foreach (string date in new[] { "1.2024-03-05", "1.2024-03-06", "1.2024-03-07" })
                Directory.CreateDirectory(Path.Combine(this.trackPath, date));
            var dates = new DateRepositoryHandler(this.trackPath);
            dates.Initialize();

            dates.TryPopDate(out _);
            dates.TryPopDate(out _);

            Assert.True(dates.GetOldestDate(out RepositoryDateInfo oldest));
            Assert.Equal("1.2024-03-06", oldest.DateStr);
        }
    }
}
