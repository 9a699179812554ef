/*
 * Rebuilds the Device table by handing MigrationHelper.AlterTable three things: a CREATE TABLE
 * script, a separate unique-index script, and the table name. In the new layout every device
 * belongs to a SystemInfo row and stores its vendor, model, network endpoint, credentials, status
 * and event mode.
 */
using System;
using FluentMigrator;
using System.Text;
using FluentMigrator.Builders;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;
using FM = FluentMigrator;

namespace JALNOBEX.NVR.DAL.Migrations
{
    /// <summary>
    /// Represents the migration scripts for version 1.0.0.57.
    /// </summary>
    [Migration(20150901)]
    public class Version_1_0_0_57 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            // FluentMigrator orders migrations by the number in the Migration attribute; this
            // property separately reports 1.0.0.57.
            get { return new Version(1, 0, 0, 57); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("CREATE TABLE [Device] (");
            sql.AppendLine("  [Id] VARCHAR(36) NOT NULL UNIQUE,");
            // A device row needs an existing SystemInfo Id, and deleting that SystemInfo row
            // cascades to its devices.
            sql.AppendLine("  [SystemId] VARCHAR(36) NOT NULL REFERENCES [SystemInfo]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION,");
            sql.AppendLine("  [ModelIdentifier] guid, ");
            sql.AppendLine("  [VendorName] varchar(50) NOT NULL,");
            sql.AppendLine("  [ModelName] varchar(50) NOT NULL,");
            sql.AppendLine("  [Firmware] varchar(50), ");
            sql.AppendLine("  [Host] varchar(50), ");
            // An insert that omits Port gets 80.
            sql.AppendLine("  [Port] INTEGER NOT NULL DEFAULT 80,");
            sql.AppendLine("  [MacAddress] varchar(50), ");
            sql.AppendLine("  [Username] varchar(50), ");
            sql.AppendLine("  [Password] varchar(50), ");
            sql.AppendLine("  [Status] INTEGER NOT NULL, ");
            sql.AppendLine("  [EventMode] integer NOT NULL, ");
            sql.AppendLine("  [MaxProfiles] INTEGER, ");
            // Id is declared both UNIQUE and primary key, so no two devices can share an Id.
            sql.AppendLine("  CONSTRAINT [sqlite_autoindex_Device_1] PRIMARY KEY ([Id]));");

            // No two devices may have the same Host and Port pair, for example two rows at the
            // same host on port 80.
            string index = "CREATE UNIQUE INDEX [HostPortKey] ON [Device] ([Host], [Port]);";

            // The index statement goes in as its own argument rather than inside the table script.
            helper.AlterTable(sql.ToString(), index, "Device");
        }
    }
}
