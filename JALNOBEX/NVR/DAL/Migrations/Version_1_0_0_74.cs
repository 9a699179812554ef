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
    /// Represents the migration scripts for version 1.0.0.74.
    /// </summary>
    [Migration(20160204)]
    public class Version_1_0_0_74 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 74); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {
            // The script holds two statements: the CREATE TABLE and then the unique Host and Port
            // index.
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
  [IsHttps] BOOLEAN NOT NULL DEFAULT 0, 
  [MacAddress] varchar(50), 
  [Username] varchar(50), 
  [Password] varchar(50), 
  [Status] INTEGER NOT NULL, 
  [EventMode] integer NOT NULL, 
  [MaxProfiles] INTEGER, 
  [EventProviderId] NVARCHAR(36), 
  [Persistent] BOOL NOT NULL, 
  CONSTRAINT [sqlite_autoindex_Device_1] PRIMARY KEY ([Id]));

CREATE UNIQUE INDEX [HostPortKey] ON [Device] ([Host], [Port]);
";

            // Persistent has no default, so without this map the NOT NULL column would have no
            // value. The map yields false for every row.
            helper.AlterTable(deviceSql, null, "Device", new ColumnsMap("Persistent", (o) => { return false; }));
        }
    }
}
