/*
 * Adds PreferredServiceVersion to Device with the Media2 value as its default, then sets each
 * existing device to Media1.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.NVR.DAL;
using JALNOBEX.DAL.Common;
using JALNOBEX.NVR.DAL.Configuration;
using Device = JALNOBEX.NVR.DAL.Configuration.Device;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20170925)]
    public class Version_1_0_0_95 : MigrationBase
    {
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 95); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
            helper.AddNewColumn("Device", $"[PreferredServiceVersion] integer NOT NULL DEFAULT {(long)JALNOBEX.Common.Types.ServiceVersion.Media2}", row =>
            {
                // Devices already present end up with Media1, while rows inserted later get the
                // Media2 default. The lookup "id" finds the Id column because DataRow column
                // lookups fall back to ignoring case, and quotes in the id are doubled for SQL.
                helper.ExecuteNonQuery($"UPDATE [Device] set [PreferredServiceVersion] = {(long)JALNOBEX.Common.Types.ServiceVersion.Media1} where [Id] = '{row["id"].ToString().Replace("'", "''")}'");
            });
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
