/*
 * Tests KnownVersion equality and how versions order before and after Fix, with worked cases
 * around 1.2.38.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Setup.Package;
using Xunit;

namespace JALNOBEX.Tests.Dal
{
    /// <summary>
    /// How the setup package compares versions: known components by name only, and package
    /// versions against installed ones after filling their missing parts with 0.
    /// </summary>
    public class SetupPackageVersionTests
    {
        [Fact]
        public void KnownVersionsAreTheSameComponentWhateverTheirVersion()
        {
            // Only the name is taken from NVR, whatever NVR's own version is; equality, the hash
            // and the != against WebClient all follow the name alone.
            var packaged = new KnownVersion { Name = KnownVersion.NVR.Name, Version = new Version(1, 2, 40) };

            Assert.True(packaged == KnownVersion.NVR);
            Assert.True(packaged.Equals(KnownVersion.NVR));
            Assert.Equal(KnownVersion.NVR.GetHashCode(), packaged.GetHashCode());
            Assert.True(packaged != KnownVersion.WebClient);
            Assert.False(packaged.Equals(null));
        }

        [Fact]
        public void APackageVersionWithThreePartsEqualsTheSameInstalledVersionWithFour()
        {
            Version package = Version.Parse("1.2.38");
            Version installed = Version.Parse("1.2.38.0");

            // Unfixed, the three-part version ranks below its four-part form, which is why both
            // sides are fixed before comparing.
            Assert.True(package < installed);
            Assert.False(package.Fix() < installed.Fix());
            Assert.Equal(installed, package.Fix());
        }

        [Fact]
        public void PackagesBelowTheThresholdVersionCompareLower()
        {
            Version threshold = Version.Parse("1.2.38").Fix();

            Assert.True(Version.Parse("1.2.37.9").Fix() < threshold);
            Assert.False(Version.Parse("1.2.38").Fix() < threshold);
            Assert.False(Version.Parse("1.3").Fix() < threshold);
        }
    }
}
