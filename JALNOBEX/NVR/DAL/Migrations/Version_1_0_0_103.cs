/*
 * Sets EventMode on every device row to the BaseNotification value, overwriting whatever mode each
 * device had.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.DAL.Common;
using JALNOBEX.NVR.Types;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20180305)]
    public class Version_1_0_0_103 : MigrationBase
    {
        protected override Version Version
        {
            get { return new Version(1, 0, 0, 103); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
            // There is no WHERE clause, so every row is updated; the enum is cast to int so the
            // SQL gets its numeric value.
            string script = $"update device set EventMode = {(int)JALNOBEX.Common.Types.EventModes.BaseNotification}";
            helper.ExecuteNonQuery(script);
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
