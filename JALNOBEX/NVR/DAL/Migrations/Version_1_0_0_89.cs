/*
 * Rebuilds the Profile table with two new columns, VideoStreamId and AudioStreamId, filled from
 * the old data. First it collects the ids of profiles that have both video encoder and video
 * source configurations, then those with both audio encoder and audio source configurations.
 * During the rebuild each profile in a set gets a fresh GUID in the matching column, and every
 * other profile gets null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentMigrator;
using System.Data;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20170523)]
    public class Version_1_0_0_89 : MigrationBase
	{
		protected override Version Version
		{
			get { return new Version(1, 0, 0, 89); }
		}
		public override void MigrateUp(MigrationHelper helper)
		{
            // Both ids must be non-null; a profile with only one of them counts as having no video
            // stream.
            string sqlScript = $"SELECT [Id] FROM [Profile] where VideoEncoderConfigurationId is not null and  VideoSourceConfigurationId is not null";
            DataTable videoProfilesTable = helper.ExecuteQuery(sqlScript);
            // A set gives constant-time lookups in the column maps below.
            HashSet<string> videoProfiles = new HashSet<string>();

            foreach (DataRow row in videoProfilesTable.Rows)
            {
                string profileId = row["Id"].ToString();
                videoProfiles.Add(profileId);
            }

            sqlScript = "SELECT [Id] FROM [Profile] where AudioEncoderConfigurationId is not null and  AudioSourceConfigurationId is not null";
            DataTable audioProfilesTable = helper.ExecuteQuery(sqlScript);
            HashSet<string> audioProfiles = new HashSet<string>();

            foreach (DataRow row in audioProfilesTable.Rows)
            {
                string profileId = row["Id"].ToString();
                audioProfiles.Add(profileId);
            }

            // Full definition of the new table, including MixProfile and the two stream id
            // columns. Every foreign key cascades on delete, so removing a device or any
            // referenced configuration removes its profiles.
            var createScript = @"
CREATE TABLE [Profile] (
	[Id] varchar(36) NOT NULL PRIMARY KEY, 
	[DeviceId] varchar(36), 
	[Token] nvarchar(64) NOT NULL, 
	[Name] nvarchar(64) NOT NULL, 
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
);";
			// AlterTable gets the new definition, no extra script, the table name and two column
			// maps, and each map turns the old Id value into the new column's value. For example,
			// a profile with both video ids set gets a new random GUID as VideoStreamId, while one
			// without them gets null.
			helper.AlterTable(createScript, null, "Profile", new ColumnsMap("Id", "VideoStreamId", data =>
			{
			    string profileId = data.ToString();
			    if (videoProfiles.Contains(profileId))
			    {
			        return Guid.NewGuid().ToString();
                }
                return null;
			}), new ColumnsMap("Id", "AudioStreamId", data =>
            {
                string profileId = data.ToString();
                if (audioProfiles.Contains(profileId))
                {
                    return Guid.NewGuid().ToString();
                }
                return null;
            }));
		}

		public override void MigrateDown ( MigrationHelper helper )
		{
			throw new NotImplementedException ();
		}
	}
}
