/*
 * Creates a GlobalData table holding a MaxRetention text value and seeds it with a single row.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20151123)]
    public class Version_1_0_0_63 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 63); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {


            // MaxRetention is NOT NULL, while Id carries no NOT NULL.
            const string sql = @"
                CREATE TABLE [GlobalData] (
                    [Id] VARCHAR(36), 
                    [MaxRetention] VARCHAR(64) NOT NULL,  
                    CONSTRAINT[] PRIMARY KEY([Id]));";

            helper.ExecuteNonQuery(sql);
            // PT0S is an ISO 8601 duration of zero seconds. With no column list, the values map to
            // Id and then MaxRetention.
            helper.ExecuteNonQuery("INSERT INTO GlobalData VALUES('00000000-0000-0000-0000-000000000001', 'PT0S');");

            
        }
    }
}
