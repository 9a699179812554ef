using System;
using System.Diagnostics;

using JALNOBEX.Log;
using JALNOBEX.Common;

namespace JALNOBEX.Setup.Package
{
    /// <summary>
    /// Provides access to properties of a .exe setup package
    /// </summary>
    public class ExePackage
    {
        /// <summary>
        /// Gets the directory path containing the package
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ExePackage class
        /// </summary>
        /// <param name="filePath"></param>
        internal ExePackage(string filePath)
        {
            this.FilePath = filePath;
        }

        /// <summary>
        /// Gets exe package general information about this package
        /// This method will gather a fairly expensive collection of data, in case
        /// you only need a specific bit of information, use the appropriate methods
        /// to avoid collecting unneccessary data
        /// </summary>
        /// <returns>Exe package general information</returns>
        internal ExePackageInfo GetInfo()
        {
            var info = new ExePackageInfo();
            info.Fill(GetProperties());
            return info;
        }

        /// <summary>
        /// Gets the collection of properties in this package
        /// </summary>
        /// <returns>Collection of Property objects</returns>
        public Property[] GetProperties()
        {
            try
            {
                // FileVersionInfo reads the Win32 version resource, so an exe without one yields
                // null ProductName and FileVersion rather than an exception.
                var fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(this.FilePath);
                return new[] {
                    new Property("ProductName",fvi.ProductName),
                    new Property("FileVersion",fvi.FileVersion)
                };
            }
            catch (Exception ex)
            {
                // Any read failure is logged and turned into an empty array, so GetInfo returns an
                // info whose ProductName and FileVersion stay null.
                TenantLocator.ResolveLog("Setup.Package")
                    .Warn($"Failed to read file version info for '{this.FilePath}'. ", ex);
                // Callers get no exception for a bad exe, unlike MsiPackage, which throws
                // UnrecognizedSetupFileFormatException.
                return new Property[0];
            }
        }
    }
}
