/*
 * Retires GlobalData and moves the retention setting into GeneralData row 1000, stored as
 * '<string>PT0S</string>'. It then rebuilds SystemInfo and Device with AlterTable. Device gains
 * IsHttps, ProviderId and EventProviderId, and a column map fills IsHttps with 0. SystemInfo is
 * rebuilt before Device, whose SystemId references it.
 */
using System;
using FluentMigrator;
using FluentMigrator.Builders;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using FM = FluentMigrator;

namespace JALNOBEX.NVR.DAL.Migrations
{
    /// <summary>
    /// Represents the migration scripts for version 1.0.0.65.
    /// </summary>
    [Migration(20151206)]
    public class Version_1_0_0_65 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 65); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {
            helper.ExecuteNonQuery("DROP TABLE [GlobalData]");
            // Id 1000 and the name 'Max Retention' do not collide with row 1 from 1.0.0.64.
            // Because Id and Name are unique, a second run of this insert fails. The stored value
            // is the literal PT0S, not a value read from GlobalData.
            helper.ExecuteNonQuery("INSERT INTO [main].[GeneralData] VALUES(1000, 'Max Retention', '<string>PT0S</string>')"); 
            // SystemInfo gets CreateTime and LatestActivityTime, both defaulting to the current
            // timestamp on insert.
            const string SystemInfodSql = @"
CREATE TABLE [SystemInfo] (
  [Id] VARCHAR(36) NOT NULL UNIQUE, 
  [Name] varchar(50) NOT NULL, 
  [Version] varchar(50) NOT NULL, 
  [SystemUniqueId] varchar(50) NOT NULL, 
  [SystemVersion] NVARCHAR NOT NULL, 
  [CreateTime] DATETIME DEFAULT CURRENT_TIMESTAMP, 
  [LatestActivityTime] DATETIME DEFAULT CURRENT_TIMESTAMP, 
  CONSTRAINT [] PRIMARY KEY ([Id]));";

            helper.AlterTable(SystemInfodSql, null, "SystemInfo");

            const string deviceSql = @"
CREATE TABLE [Device] (
  [Id] VARCHAR(36) NOT NULL UNIQUE, 
  [SystemId] VARCHAR(36) NOT NULL REFERENCES [SystemInfo]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION, 
  [ProviderId] NVARCHAR(36), 
  [VendorName] varchar(50) NOT NULL, 
  [ModelName] varchar(50) NOT NULL, 
  [Firmware] varchar(50), 
  [Host] varchar(50), 
  [Port] INTEGER NOT NULL DEFAULT 80, 
  [IsHttps]  BOOLEAN NOT NULL DEFAULT 0, 
  [MacAddress] varchar(50), 
  [Username] varchar(50), 
  [Password] varchar(50), 
  [Status] INTEGER NOT NULL, 
  [EventMode] integer NOT NULL, 
  [MaxProfiles] INTEGER, 
  [EventProviderId] NVARCHAR(36), 
  CONSTRAINT [sqlite_autoindex_Device_1] PRIMARY KEY ([Id]));";

            // Keeps the same Host and Port uniqueness rule on the rebuilt Device table.
            const string index = "CREATE UNIQUE INDEX [HostPortKey] ON [Device] ([Host], [Port]);";

            // The map yields 0 for IsHttps on every row, matching the column's default.
            helper.AlterTable(deviceSql, index, "Device", new ColumnsMap("IsHttps", (o) => { return 0; }));
        }
    }
}
