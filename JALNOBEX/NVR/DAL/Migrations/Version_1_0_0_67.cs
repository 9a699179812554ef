/*
 * Removes GeneralData row 1000 and stores the last known up time as its own plain-text row, 1001.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20151213)]
    public class Version_1_0_0_67 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 67); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {
            
            string sql = @"DELETE FROM GeneralData WHERE Id = 1000;";

            helper.ExecuteNonQuery(sql);

            // Data holds a bare timestamp string rather than XML, and the columns are named
            // explicitly.
            sql = @"INSERT INTO GeneralData (Id, Name, Data) VALUES (1001, 'LastKnownUpTime', '2015-01-01T00:00:00');";
            helper.ExecuteNonQuery(sql);
        }
    }
}
