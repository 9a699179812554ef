/*
 * Tests the Version type's ordering and text form, reading values from an XML configuration file
 * through XPath queries with typed defaults, the failure for a missing file, and a logger that
 * drops repeated writes within a time window, counted through a stub inner logger.
 */
using System.IO;
using JALNOBEX.Configurations;
using JALNOBEX.Log;
using Xunit;
using Version = JALNOBEX.Common.Types.Version;

namespace JALNOBEX.Tests.BaseParts
{
    public class TypesAndConfigurationTests
    {
        [Fact]
        public void VersionsOrderByEachFieldInTurnAndNullRanksBelow()
        {
            // Fields compare as numbers, not as text: 10 beats 9 in the second field, so the later
            // fields never matter.
            Assert.True(new Version("1.10.0.0").CompareTo(new Version("1.9.9.9")) > 0);
            // The third field, 0 against 1, decides before the fourth is reached.
            Assert.True(new Version("2.0.0.1").CompareTo(new Version("2.0.1.0")) < 0);
            Assert.Equal(0, new Version("3.1.4.1").CompareTo(new Version("3.1.4.1")));
            // Any version, even one made of zeros, ranks above null.
            Assert.True(new Version("0.0.0.0").CompareTo(null) > 0);
            Assert.Equal("3.1.4.1", new Version("3.1.4.1").ToString());
        }

        [Fact]
        public void ConfigurationReadsValuesAndFallsBackToTheDefault()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            File.WriteAllText(file,
                "<Configuration><Server Port=\"8080\"><Name>nvr</Name><Bad>x</Bad></Server></Configuration>");
            Configuration.Initialize(file);

            Assert.Equal(8080, Configuration.Get("/Configuration/Server/@Port", 1));
            Assert.Equal("nvr", Configuration.Get("/Configuration/Server/Name", "none"));
            Assert.Equal(5, Configuration.Get("/Configuration/Server/@Missing", 5));
            // The text x cannot become an int, so the default comes back instead of an exception.
            Assert.Equal(7, Configuration.Get("/Configuration/Server/Bad", 7));
            File.Delete(file);
        }

        [Fact]
        public void InitializeFailsForAMissingRepository()
        {
            Assert.Throws<ConfigurationRepositoryNotFoundException>(
                () => Configuration.Initialize(Path.Combine(Path.GetTempPath(), "no-such-config.xml")));
        }

        [Fact]
        public void SuppressRepeatLoggerDropsRepeatsWithinItsWindow()
        {
            var inner = new CountingLogger();
            var logger = new SuppressRepeatLogger(inner, System.TimeSpan.FromHours(1));

            logger.Info("first");
            logger.Info("second");

            // Both calls fall inside the one-hour window, so only the first reaches the inner
            // logger, although the two texts differ.
            Assert.Equal(1, inner.Writes);
        }

        /// <summary>
        /// Listing ILogger again makes calls through that interface reach these hiding members
        /// rather than NullLog's, so every write is counted.
        /// </summary>
        private class CountingLogger : NullLog, ILogger
        {
            public int Writes;
            public new bool IsEnabledFor(LogLevel level) { return true; }
            public new void Write(LogLevel logLevel, string format, params object[] args) { Writes++; }
        }
    }
}
