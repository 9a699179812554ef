/*
 * Rebuilds Recording so that it references a Device and a source type and source id instead of a
 * Profile.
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
    /// Represents the migration scripts for version 1.0.0.69.
    /// </summary>
    [Migration(20151224)]
    public class Version_1_0_0_69 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 69); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {
            // The ProfileId foreign key is gone, so deleting a profile no longer cascades to
            // recordings. Deleting a device now does.
            const string recordingSql = @"
CREATE TABLE [Recording] (
  [Id] VARCHAR(36) NOT NULL UNIQUE, 
  [Name] varchar(50), 
  [DeviceId] VARCHAR(36) REFERENCES [Device]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION, 
  [SourceType] INTEGER NOT NULL,
  [SourceId] VARCHAR(36) ,
  [UserIdentifier] varchar(50), 
  [Location] varchar(50), 
  [Description] varchar(50), 
  [IsActive] BOOLEAN DEFAULT 0, 
  [LastTimeSequence] INTEGER, 
  CONSTRAINT [sqlite_autoindex_Recording_1] PRIMARY KEY ([Id]));
";

            // Each row's SourceType is set to the constant 40 by a function that ignores its
            // argument. The second map takes profileId into SourceId with a null function.
            // DeviceId has no map.
            helper.AlterTable(recordingSql, null, "Recording", new ColumnsMap("SourceType", (o) => 40), new ColumnsMap("profileId", "SourceId", null));

        }
    }
}
