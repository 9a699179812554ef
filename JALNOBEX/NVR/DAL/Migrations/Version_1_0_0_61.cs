using FluentMigrator;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [MigrationAttribute(20150931)]
    public class Version_1_0_0_61 : MigrationBase
    {
        protected override System.Version Version
        {
            get { return new System.Version(1, 0, 0, 61); }
        }

        public override void MigrateUp(MigrationHelper helper)
        {
            string sql = @"
CREATE TABLE [Device] (
  [Id] VARCHAR(36) NOT NULL UNIQUE, 
  [SystemId] VARCHAR(36) NOT NULL REFERENCES [SystemInfo]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION, 
  [ModelIdentifier] guid, 
  [VendorName] varchar(50) NOT NULL, 
  [ModelName] varchar(50) NOT NULL, 
  [Firmware] varchar(50), 
  [Host] varchar(50), 
  [Port] INTEGER NOT NULL DEFAULT 80, 
  [MacAddress] varchar(50), 
  [Username] varchar(50), 
  [Password] varchar(50), 
  [Status] INTEGER NOT NULL, 
  [EventMode] integer NOT NULL, 
  [MaxProfiles] INTEGER, 
  [EventProviderId] NVARCHAR(36), 
  CONSTRAINT [sqlite_autoindex_Device_1] PRIMARY KEY ([Id]));";

            // No two devices may share a Host and Port pair. SQLite treats nulls as distinct in a
            // unique index, so several rows with a null Host may still share a port such as 80.
            string uniqueIndex = @"CREATE UNIQUE INDEX [HostPortKey] ON [Device] ([Host], [Port]);";

            helper.AlterTable(sql, uniqueIndex, "Device");
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new System.NotImplementedException();
        }
    }
}
