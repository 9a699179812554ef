/*
 * Rebuilds the Profile table with AlterTable, passing no index script and no column maps. A
 * profile optionally belongs to a Device and can point to video and audio encoder, decoder, source
 * and output configurations and to a PTZ node.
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
    /// Represents the migration scripts for version 1.0.0.68.
    /// </summary>
    [Migration(20151216)]
    public class Version_1_0_0_68 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            // FluentMigrator orders migrations by the attribute number above, not by this value.
            get { return new Version(1, 0, 0, 68); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {
            // Every reference cascades on delete, so removing a device, a referenced configuration
            // or a PTZ node removes the profiles that point to it. DeviceId is nullable.
            // SyncState, Fixed and AsProfile are NOT NULL with no default, so every row must
            // supply them, while MixProfile defaults to false. MulticastAddress is 15 characters
            // wide, enough for a dotted IPv4 address such as 255.255.255.255.
            const string profileSql = @"
CREATE TABLE [Profile] (
  [Id] VARCHAR(36) NOT NULL UNIQUE, 
  [DeviceId] VARCHAR(36) REFERENCES [Device]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION, 
  [Token] nvarchar(64) NOT NULL, 
  [Name] nvarchar(64) NOT NULL, 
  [MediaUri] nvarchar(255), 
  [ProtocolType] integer NOT NULL, 
  [MulticastPort] integer, 
  [MulticastAddress] varchar(15), 
  [DescriptionText] nvarchar(50), 
  [TransportType] integer, 
  [VideoEncoderConfigurationId] VARCHAR(36) REFERENCES [VideoEncoderConfiguration]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION, 
  [AudioEncoderConfigurationId] VARCHAR(36) REFERENCES [AudioEncoderConfiguration]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION, 
  [AudioDecoderConfigurationId] VARCHAR(36) REFERENCES [AudioDecoderConfiguration]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION, 
  [VideoSourceConfigurationId] VARCHAR(36) REFERENCES [VideoSourceConfiguration]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION, 
  [AudioSourceConfigurationId] VARCHAR(36) REFERENCES [AudioSourceConfiguration]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION, 
  [AudioOutputConfigurationId] VARCHAR(36) REFERENCES [AudioOutputConfiguration]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION, 
  [PTZNodeId] VARCHAR(36) REFERENCES [PTZNode]([Id]) ON DELETE CASCADE ON UPDATE NO ACTION, 
  [SyncState] BOOL NOT NULL, 
  [Fixed] BOOL NOT NULL, 
  [AsProfile] BOOL NOT NULL, 
  [MixProfile] BOOL NOT NULL DEFAULT false, 
  CONSTRAINT [sqlite_autoindex_Profile_1] PRIMARY KEY ([Id]));
";

            // The null index argument means no separate index statement runs.
            helper.AlterTable(profileSql, null, "Profile");

        }
    }
}
