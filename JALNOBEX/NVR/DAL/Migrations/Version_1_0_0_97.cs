/*
 * Creates the ClusterServers table with one statement inside a try block that writes any exception
 * to the console and rethrows it.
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
    /// Represents the migration scripts for version 1.0.0.97.
    /// </summary>
    [Migration(20171210)]
    public class Version_1_0_0_97 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            // FluentMigrator orders migrations by the attribute number, not by this value.
            get { return new Version(1, 0, 0, 97); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {
            

            try
            {
                // Id is the primary key. Port defaults to 80 and IsHttps to 0, but IPVersion is
                // NOT NULL with no default, so every insert must supply it. RedundantId is a plain
                // column with no foreign key.
                const string clusterServersSql = @"CREATE TABLE [ClusterServers] (
	[Id] varchar(36) NOT NULL PRIMARY KEY, 
	[Type] integer NOT NULL, 
	[Port] integer NOT NULL DEFAULT 80, 
	[IsHttps] boolean NOT NULL DEFAULT 0,	
	[IPVersion] int NOT NULL,
	[Host] varchar(50), 
	[RedundantId] varchar(36), 
	[Username] varchar(50), 
	[Password] varchar(50)
);";
                helper.ExecuteNonQuery(clusterServersSql);


            }
            catch (Exception e)
            {
                // The exception is printed here before it propagates.
                Console.WriteLine(e);
                // throw; rethrows with the original stack trace, so the migration still fails
                // after logging.
                throw;
            }

        }
    }
}
