using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Deployment.WindowsInstaller;

namespace JALNOBEX.Setup.Package
{
    /// <summary>
    /// Provides access to properties and summary information of a .msi setup package
    /// </summary>
    public class MsiPackage
    {

        /// <summary>
        /// Gets the directory path containing the package
        /// </summary>
        public string FilePath { get; private set; }

        /// <summary>
        /// Initializes a new instance of the MsiPackage class
        /// </summary>
        /// <param name="filePath"></param>
        internal MsiPackage(string filePath)
        {
            this.FilePath = filePath;
        }

        /// <summary>
        /// Gets msi general information about this package
        /// This method will gather a fairly expensive collection of data, in case
        /// you only need a specific bit of information, use the appropriate methods
        /// to avoid collecting unneccessary data
        /// </summary>
        /// <returns>Msi general information</returns>
        internal MsiPackageInfo GetInfo()
        {
            var info = new MsiPackageInfo();
            try
            {
                // Opened read-only; the using block closes the database handle even when reading
                // fails.
                using (var database = new Database(this.FilePath))
                {
                    var properties = GetProperties(database);
                    info.Fill(properties);
                    // Summary values come from the summary information stream, not the Property
                    // table.
                    info.Author = database.SummaryInfo.Author;
                    info.Comments = database.SummaryInfo.Comments;
                    info.CreatingApp = database.SummaryInfo.CreatingApp;
                    info.Subject = database.SummaryInfo.Subject;
                    info.Template = database.SummaryInfo.Template;
                    info.Title = database.SummaryInfo.Title;
                }
            }
            catch (Exception ex)
            {
                // Every failure here, including a missing file, becomes
                // UnrecognizedSetupFileFormatException.
                throw new UnrecognizedSetupFileFormatException(ex);
            }
            return info;
        }

        /// <summary>
        /// Gets the collection of properties in this package
        /// </summary>
        /// <returns>Collection of Property objects</returns>
        private Property[] GetProperties()
        {
            try
            {
                using (var database = new Database(FilePath))
                {
                    return GetProperties(database);
                }
            }
            
            catch (Exception ex)
            {
                throw new UnrecognizedSetupFileFormatException(ex);
            }
        }

        private Property[] GetProperties(Database database)
        {
            var list = new List<Property>();
            try
            {
                // Reads every row of the Property table using the select statement DTF builds for
                // that table.
                using (var view = database.OpenView(database.Tables["Property"].SqlSelectString))
                {
                    view.Execute();
                    foreach (var record in view)
                    {
                        // Each record holds a native handle, so it is disposed once its values are
                        // copied.
                        using (record)
                        {
                            list.Add(new Property(record.GetString("Property"), record.GetString("Value")));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are wrapped here as well, so callers see a single exception type.
                throw new UnrecognizedSetupFileFormatException(ex);
            }
            return list.ToArray();
        }
    }
}
