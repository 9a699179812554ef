/*
 * Redefines the VideoEncoderConfiguration table and supplies its insert, delete and update
 * triggers, which stamp SystemInfo.LastUpdateTime. AlterTable_IgnoreFK receives the create
 * statement, the trigger script and the table name.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20180108)]
    public class Version_1_0_0_98 : MigrationBase
    {
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 98); }
        }

        public override void MigrateUp(MigrationHelper helper)
        {
            // DeviceId is required and cascades on delete, so deleting a device deletes its
            // encoder configurations. Name, BoostType, MulticastAddress, MulticastPort and TTL are
            // the nullable columns.
            string createSql = @"CREATE TABLE [VideoEncoderConfiguration] (
                [Id] VARCHAR(36) NOT NULL UNIQUE, 
                [DeviceId] VARCHAR(36) NOT NULL REFERENCES [Device]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION, 
                [Token] nvarchar(64) NOT NULL, 
                [Name] nvarchar(64), 
                [BoostType] integer, 
                [VideoEncoding] integer NOT NULL, 
                [Resolution_Y] integer NOT NULL, 
                [Resolution_X] integer NOT NULL, 
                [Bitrate] integer NOT NULL, 
                [FPS] FLOAT NOT NULL, 
                [GopSize] integer NOT NULL, 
                [CompressionProfile] integer NOT NULL, 
                [Quality] FLOAT NOT NULL, 
                [SyncState] BOOL NOT NULL, 
                [MulticastAddress] varchar(15), 
                [MulticastPort] integer, 
                [AutoStart] BOOL NOT NULL, 
                [TTL] INTEGER, 
                CONSTRAINT [sqlite_autoindex_VideoEncoderConfiguration_1] PRIMARY KEY ([Id]));";
            // These triggers follow the pattern CreateScript in Version_1_0_0_93 builds: I, D or U
            // followed by the table name, each setting LastUpdateTime to now.
            string createTable = @"CREATE TRIGGER [IVideoEncoderConfiguration]
                AFTER INSERT
                ON [VideoEncoderConfiguration]
                BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;

                CREATE TRIGGER [DVideoEncoderConfiguration]
                AFTER DELETE
                ON [VideoEncoderConfiguration]
                BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;

                CREATE TRIGGER [UVideoEncoderConfiguration]
                AFTER UPDATE
                ON [VideoEncoderConfiguration]
                BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;";

            helper.AlterTable_IgnoreFK(createSql, createTable, "VideoEncoderConfiguration");
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
