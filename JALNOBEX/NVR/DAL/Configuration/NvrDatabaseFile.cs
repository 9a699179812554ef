/*
 * Supplies the configuration database path by combining Directory with databaseFileName. When that
 * field is null or empty, it is set to a fixed file name and kept.
 */
using System;
using JALNOBEX.DAL.Common;
using System.IO;

namespace JALNOBEX.NVR.DAL.Configuration
{
    public class NvrDatabaseFile: DatabaseFile
    {
        public override String FilePath
        {
            get
            {
                if (String.IsNullOrEmpty(databaseFileName))
                {
                    databaseFileName = "NVR.configuration.db";
                }
                return Path.Combine(Directory, databaseFileName);
            }
        }
    }
}
