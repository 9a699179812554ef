using System;

namespace JALNOBEX.Common
{
    /// <summary>
    /// Version helpers.
    /// </summary>
    public static class VersionExtention
    {
        /// <summary>
        /// The version with undefined parts (-1, as in "1.3") set to 0, so "1.3" and "1.3.0.0"
        /// compare equal.
        /// </summary>
        public static Version Fix(this Version version)
        {
            if (version == null)
                return null;
            return new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
        }
    }
}
