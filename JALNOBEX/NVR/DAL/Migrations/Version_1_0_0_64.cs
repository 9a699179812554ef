/*
 * Creates a GeneralData table of named text entries and seeds row 1 with XML web API server
 * settings: HttpOnly mode, HTTP port 80, HTTPS port 443, and no self-signed certificate.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.DAL.Configuration;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20151202)]
    public class Version_1_0_0_64 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 64); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {
            // Id and Name are both unique, so inserting a second row with an existing Id or Name
            // fails.
            const string generalDataTableSql = @"
CREATE TABLE [GeneralData] (
  [Id] INTEGER NOT NULL UNIQUE, 
  [Name] NVARCHAR NOT NULL UNIQUE, 
  [Data] NVARCHAR NOT NULL,
  CONSTRAINT [] PRIMARY KEY ([Id]));";

            helper.ExecuteNonQuery(generalDataTableSql);

            // With no column list, the values fill Id, Name and Data in declaration order.
            const string generalDataSql = @"
INSERT INTO [main].[GeneralData] VALUES(1, 'WebApiServer Settings', '<WebApiServerSettings><Mode>HttpOnly</Mode><Http><Port>80</Port></Http><Https><Port>443</Port><UseSelfSignedCertificate>false</UseSelfSignedCertificate></Https></WebApiServerSettings>');
";
            
            // This runs after the CREATE at 232, which the insert needs.
            helper.ExecuteNonQuery(generalDataSql);
        }
    }
}
