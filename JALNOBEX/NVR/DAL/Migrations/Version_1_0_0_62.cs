using FluentMigrator;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [MigrationAttribute(20151001)]
    public class Version_1_0_0_62 : MigrationBase
    {
        protected override System.Version Version
        {
            get { return new System.Version(1, 0, 0, 62); }
        }

        public override void MigrateUp(MigrationHelper helper)
        {
            string sql = @"
CREATE TABLE [Device] (
  [Id] VARCHAR(36) NOT NULL UNIQUE, 
  [SystemId] VARCHAR(36) NOT NULL REFERENCES [SystemInfo]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION, 
  [ProviderId] NVARCHAR(36), 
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

            string uniqueIndex = @"CREATE UNIQUE INDEX [HostPortKey] ON [Device] ([Host], [Port]);";

            // The delegate ignores its input, so the ColumnsMap supplies ProviderIdentifier.Onvif
            // for every device, whatever its old ModelIdentifier held.
            helper.AlterTable(sql, uniqueIndex, "Device",
                new ColumnsMap("ModelIdentifier", "ProviderId", o => ProviderIdentifier.Onvif));
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new System.NotImplementedException();
        }
    }
}
