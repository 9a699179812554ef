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
    /// Represents the migration scripts for version 1.0.0.76.
    /// </summary>
    [Migration(20160414)]
    public class Version_1_0_0_76 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 76); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {
            // Stored creation data naming the old NVR.Configurations namespace is rewritten to
            // NVR.Types so it still resolves; rows without it are left alone.
            helper.ExecuteNonQuery(@"Update Device set CreateData = REPLACE(CreateData, 'NVR.Configurations', 'NVR.Types') WHERE CreateData LIKE '%NVR.Configurations%'");
        }
    }
}
