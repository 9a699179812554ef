using FluentMigrator;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;
using System;

namespace JALNOBEX.NVR.DAL.Migrations
{
    /// <summary>
    /// FluentMigrator runs migrations in ascending order of this number, so it must stay above the
    /// number of every earlier NVR migration.
    /// </summary>
    [MigrationAttribute(20180311)]
    public class Version_1_0_0_104 : MigrationBase
    {
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 104); }
        }

        public override void MigrateUp(MigrationHelper helper)
        {
            // Profile declares foreign keys to all three of the other tables rebuilt here, yet
            // VideoSourceConfiguration is rebuilt after Profile. Any change to this order has to
            // keep in mind that the rebuilds go through the helper that ignores foreign keys.
            RemoveNullFromAudioDecoderConfiguration(helper);
            RemoveNullFromAudioEncoderConfiguration(helper);
            RemoveNullFromProfile(helper);
            RemoveNullFromVideoSourceConfiguration(helper);
        }

        /// <summary>
        /// All null token are replaced without taking into account the Id.
        /// The Id is the new way to asociate entties, not the name, but there are entities with nulls, that need to think about how much this null id will affect to NVR or client operations
        /// </summary>
        /// <param name="helper"></param>
        private void RemoveNullFromProfile(MigrationHelper helper)
        {
            // Every foreign key in this definition is ON DELETE CASCADE. For example, deleting a
            // Device row, or any one referenced configuration or PTZNode row, also deletes each
            // Profile row that points at it. Token, SyncState, Fixed and AsProfile are required,
            // and MixProfile falls back to false when an insert omits it. Every other link column
            // may be null.
            string sql = @"
CREATE TABLE [Profile] (
	[Id] varchar(36) NOT NULL PRIMARY KEY, 
	[DeviceId] varchar(36), 
	[Token] nvarchar(64) NOT NULL, 
	[Name] nvarchar(64), 
	[UdpUri] nvarchar(255), 
	[RtspUri] nvarchar(255), 
	[HttpUri] nvarchar(255), 
	[VideoEncoderConfigurationId] varchar(36), 
	[AudioEncoderConfigurationId] varchar(36), 
	[AudioDecoderConfigurationId] varchar(36), 
	[VideoSourceConfigurationId] varchar(36), 
	[AudioSourceConfigurationId] varchar(36), 
	[AudioOutputConfigurationId] varchar(36), 
	[PTZNodeId] varchar(36), 
	[SyncState] bool NOT NULL, 
	[Fixed] bool NOT NULL, 
	[AsProfile] bool NOT NULL, 
	[MixProfile] bool NOT NULL DEFAULT false, 
	[VideoStreamId] varchar(36), 
	[AudioStreamId] varchar(36), 
	FOREIGN KEY ([VideoSourceConfigurationId])
		REFERENCES [VideoSourceConfiguration] ([Id])
		ON UPDATE NO ACTION ON DELETE CASCADE, 
	FOREIGN KEY ([DeviceId])
		REFERENCES [Device] ([Id])
		ON UPDATE NO ACTION ON DELETE CASCADE, 
	FOREIGN KEY ([AudioEncoderConfigurationId])
		REFERENCES [AudioEncoderConfiguration] ([Id])
		ON UPDATE NO ACTION ON DELETE CASCADE, 
	FOREIGN KEY ([PTZNodeId])
		REFERENCES [PTZNode] ([Id])
		ON UPDATE NO ACTION ON DELETE CASCADE, 
	FOREIGN KEY ([AudioSourceConfigurationId])
		REFERENCES [AudioSourceConfiguration] ([Id])
		ON UPDATE NO ACTION ON DELETE CASCADE, 
	FOREIGN KEY ([VideoEncoderConfigurationId])
		REFERENCES [VideoEncoderConfiguration] ([Id])
		ON UPDATE NO ACTION ON DELETE CASCADE, 
	FOREIGN KEY ([AudioDecoderConfigurationId])
		REFERENCES [AudioDecoderConfiguration] ([Id])
		ON UPDATE NO ACTION ON DELETE CASCADE, 
	FOREIGN KEY ([AudioOutputConfigurationId])
		REFERENCES [AudioOutputConfiguration] ([Id])
		ON UPDATE NO ACTION ON DELETE CASCADE
);

CREATE TRIGGER [IProfile]
AFTER INSERT
ON [Profile]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;

CREATE TRIGGER [DProfile]
AFTER DELETE
ON [Profile]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;

CREATE TRIGGER [UProfile]
AFTER UPDATE
ON [Profile]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;
";
            // The second argument is null because the triggers are already part of the script in
            // sql.
            helper.AlterTable_IgnoreFK(sql, null, "Profile");
        }

        /// <summary>
        /// DeviceId, Token, the encoding, BitRate, SampleRate, SyncState and AutoStart are
        /// required, while the multicast address, port and TTL may be null. Fifteen characters is
        /// the length of the longest dotted IPv4 address, 255.255.255.255. SQLite does not enforce
        /// the declared length, though.
        /// </summary>
        private void RemoveNullFromAudioEncoderConfiguration(MigrationHelper helper)
        {
            string sql = @"
CREATE TABLE [AudioEncoderConfiguration] (
	[Id] varchar(36) NOT NULL PRIMARY KEY, 
	[DeviceId] varchar(36) NOT NULL, 
	[Name] nvarchar(64), 
	[Token] nvarchar(64) NOT NULL, 
	[AudioEncoding] integer NOT NULL, 
	[BitRate] integer NOT NULL, 
	[SampleRate] integer NOT NULL, 
	[SyncState] bool NOT NULL, 
	[MulticastAddress] varchar(15), 
	[MulticastPort] integer, 
	[TTL] integer, 
	[AutoStart] bool NOT NULL, 
	FOREIGN KEY ([DeviceId])
		REFERENCES [Device] ([Id])
		ON UPDATE NO ACTION ON DELETE CASCADE
);

CREATE TRIGGER [IAudioEncoderConfiguration]
AFTER INSERT
ON [AudioEncoderConfiguration]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;

CREATE TRIGGER [DAudioEncoderConfiguration]
AFTER DELETE
ON [AudioEncoderConfiguration]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;

CREATE TRIGGER [UAudioEncoderConfiguration]
AFTER UPDATE
ON [AudioEncoderConfiguration]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;
";
            // The triggers travel inside the script, so the second argument is null.
            helper.AlterTable_IgnoreFK(sql, null, "AudioEncoderConfiguration");
        }

        /// <summary>
        /// This is the smallest of the four rebuilt tables: apart from the optional Name, every
        /// column is required, and a row is removed along with its Device.
        /// </summary>
        private void RemoveNullFromAudioDecoderConfiguration(MigrationHelper helper)
        {
            string sql = @"
CREATE TABLE [AudioDecoderConfiguration] (
	[Id] varchar(36) NOT NULL PRIMARY KEY, 
	[DeviceId] varchar(36) NOT NULL, 
	[Name] nvarchar(64), 
	[Token] nvarchar(64) NOT NULL, 
	[AudioEncoding] integer NOT NULL, 
	[SyncState] bool NOT NULL, 
	FOREIGN KEY ([DeviceId])
		REFERENCES [Device] ([Id])
		ON UPDATE NO ACTION ON DELETE CASCADE
);

CREATE TRIGGER [IAudioDecoderConfiguration]
AFTER INSERT
ON [AudioDecoderConfiguration]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;

CREATE TRIGGER [DAudioDecoderConfiguration]
AFTER DELETE
ON [AudioDecoderConfiguration]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;

CREATE TRIGGER [UAudioDecoderConfiguration]
AFTER UPDATE
ON [AudioDecoderConfiguration]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;
";
            // The triggers travel inside the script, so the second argument is null.
            helper.AlterTable_IgnoreFK(sql, null, "AudioDecoderConfiguration");
        }

        /// <summary>
        /// Besides the Device link, each row must reference a VideoSource through SourceId, and
        /// deleting either parent cascades to the row. The bounds and rotation columns are all
        /// optional.
        /// </summary>
        private void RemoveNullFromVideoSourceConfiguration(MigrationHelper helper)
        {
            string sql = @"
CREATE TABLE [VideoSourceConfiguration] (
	[Id] varchar(36) NOT NULL PRIMARY KEY, 
	[DeviceId] varchar(36) NOT NULL, 
	[SourceId] varchar(36) NOT NULL, 
	[Name] nvarchar(64) NULL, 
	[Token] nvarchar(64) NOT NULL, 
	[Bounds_X] integer, 
	[Bounds_Y] integer, 
	[Bounds_Width] integer, 
	[Bounds_Height] integer, 
	[RotateMode] integer, 
	[RotateDegree] integer, 
	[SyncState] bool NOT NULL, 
	FOREIGN KEY ([DeviceId])
		REFERENCES [Device] ([Id])
		ON UPDATE NO ACTION ON DELETE CASCADE, 
	FOREIGN KEY ([SourceId])
		REFERENCES [VideoSource] ([Id])
		ON UPDATE NO ACTION ON DELETE CASCADE);

CREATE TRIGGER [IVideoSourceConfiguration]
AFTER INSERT
ON [VideoSourceConfiguration]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;

CREATE TRIGGER [DVideoSourceConfiguration]
AFTER DELETE
ON [VideoSourceConfiguration]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;

CREATE TRIGGER [UVideoSourceConfiguration]
AFTER UPDATE
ON [VideoSourceConfiguration]
BEGIN UPDATE SystemInfo SET  LastUpdateTime = DATETIME('now'); END;
";
            // The triggers travel inside the script, so the second argument is null.
            helper.AlterTable_IgnoreFK(sql, null, "VideoSourceConfiguration");
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new System.NotImplementedException();
        }
    }
}
