/*
 * Rebuilds SystemInfo and rewrites GeneralData row 1000 as XML recording settings. SystemInfo
 * replaces LatestActivityTime with LastUpdateTime, makes both timestamps NOT NULL and narrows
 * SystemUniqueId to 36 characters.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20151208)]
    public class Version_1_0_0_66 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 66); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {
            const string SystemInfodSql = @"
CREATE TABLE [SystemInfo] (
  [Id] VARCHAR(36) NOT NULL UNIQUE, 
  [Name] varchar NOT NULL, 
  [Version] varchar NOT NULL, 
  [SystemUniqueId] varchar(36) NOT NULL, 
  [SystemVersion] NVARCHAR NOT NULL, 
  [CreateTime] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, 
  [LastUpdateTime] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, 
  CONSTRAINT [sqlite_autoindex_SystemInfo_1] PRIMARY KEY ([Id]));
";

            // No index script and no column maps are passed.
            helper.AlterTable(SystemInfodSql, null, "SystemInfo");

            // Only row 1000 is touched, and if it is absent nothing changes. The retention value
            // changes format from PT0S to 00:00:00, but both mean zero. The new XML also carries a
            // fixed LastKnownUpTime.
            const string generalDataSql = @"
UPDATE GeneralData 
SET Name = 'Nvr System Recording Settings', 
    Data = '<SystemRecordingSettings><MaxRetention>00:00:00</MaxRetention><LastKnownUpTime>2015-01-01T00:00:00</LastKnownUpTime></SystemRecordingSettings>'
WHERE Id = 1000
";

            helper.ExecuteNonQuery(generalDataSql);


        }
    }
}
