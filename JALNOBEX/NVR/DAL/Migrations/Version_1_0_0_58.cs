/*
 * Rebuilds the Recording table with AlterTable, passing no index script and one column map for
 * LastTimeSequence. Each recording is tied to a Profile and carries a name, user identifier,
 * location, description, an active flag and a last time sequence.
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
    /// Represents the migration scripts for version 1.0.0.58.
    /// </summary>
    [Migration(20150923)]
    public class Version_1_0_0_58 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 58); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("CREATE TABLE [Recording] (");
            sql.AppendLine("  [Id] VARCHAR(36) NOT NULL UNIQUE,");
            sql.AppendLine("  [Name] varchar(50),");
            // Deleting a Profile row deletes every recording that references it.
            sql.AppendLine("  [ProfileId] VARCHAR(36) NOT NULL REFERENCES [Profile]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION, ");
            sql.AppendLine("  [UserIdentifier] varchar(50), ");
            sql.AppendLine("  [Location] varchar(50), ");
            sql.AppendLine("  [Description] varchar(50), ");
            // IsActive is 0 when an insert leaves it out.
            sql.AppendLine("  [IsActive] BOOLEAN DEFAULT 0,");
            sql.AppendLine("  [LastTimeSequence] INTEGER, ");
            sql.AppendLine("  CONSTRAINT [sqlite_autoindex_Recording_1] PRIMARY KEY ([Id]));");

            
            // The null second argument means there is no index script. The ColumnsMap names
            // LastTimeSequence and gives it a function of one argument.
            helper.AlterTable(sql.ToString(), null, "Recording", new ColumnsMap("LastTimeSequence", (o) =>
                            {
                                // The function ignores its argument o and yields 0 for every row.
                                return 0;
                            }));
        }
    }
}
