/*
 * Replaces the ClusterServers table with a new ClusterServer table keyed by a 36-character Id,
 * with default port 80 and HTTPS off.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.DAL.Common;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20180226)]
    public class Version_1_0_0_100 : MigrationBase
    {
        protected override Version Version
        {
            get {  return new Version(1, 0, 0, 100); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
            // The old table is dropped before the new one is created and nothing is copied across,
            // so its rows are lost.
            helper.DropTable("ClusterServers");
            helper.ExecuteNonQuery(
                @"CREATE TABLE [ClusterServer] (
	[Id] varchar(36) NOT NULL PRIMARY KEY, 
	[Type] integer NOT NULL, 
	[Port] integer NOT NULL DEFAULT 80, 
	[IsHttps] boolean NOT NULL DEFAULT 0, 
	[IPVersion] integer NOT NULL, 
	[Host] varchar(50), 
	[Username] varchar(50), 
	[Password] varchar(50));"
            );
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
