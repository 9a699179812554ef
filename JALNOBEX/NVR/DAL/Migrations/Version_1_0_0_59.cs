using System;
using System.Data;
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
    /// Represents the migration scripts for version 1.0.0.59.
    /// </summary>
    [Migration(20150929)]
    public class Version_1_0_0_59 : MigrationBase
    {
        /// <summary>
        /// Gets the migration script version.
        /// </summary>
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 59); }
        }

        /// <summary>
        /// Executes the migration up script.
        /// </summary>
        public override void MigrateUp(MigrationHelper helper)
        {

            // Every schedule row is rewritten, one UPDATE per row; rows without the old namespace
            // are written back unchanged.
            foreach (DataRow data in helper.ExecuteQuery("SELECT Id, Periods FROM Schedule").Rows)
            {
                string periods = data["Periods"].ToString();

                // Only the data contract namespace changes, so stored periods keep their content
                // but deserialize against the JALNOBEX.Scheduling types.
                periods = periods.Replace("http://schemas.datacontract.org/2004/07/JALNOBEX.NVR.Types.Schedule",
                    "http://schemas.datacontract.org/2004/07/JALNOBEX.Scheduling");

                string id = data["Id"].ToString();

                // Both values are embedded as SQL literals, so every single quote is doubled to
                // keep the statement well formed.
                helper.ExecuteNonQuery($"UPDATE Schedule SET Periods='{periods.Replace("'", "''")}' WHERE Id='{id.Replace("'", "''")}';");
            }
        }
    }
}
