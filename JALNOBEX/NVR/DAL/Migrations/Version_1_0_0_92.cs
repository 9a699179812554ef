/*
 * Clears every bit of Device.Properties except those with values 4 and 2, using a bitwise AND.
 */
using System;
using FluentMigrator;
using JALNOBEX.DAL.Common.Migration;
using JALNOBEX.DAL.Common;
using JALNOBEX.Common.Serialization;
using JALNOBEX.NVR.Types.Options;

namespace JALNOBEX.NVR.DAL.Migrations
{
    [Migration(20170712)]
    public class Version_1_0_0_92 : MigrationBase
    {
        protected override Version Version
        {
            get {  return new Version(1, 0, 0, 92); }
        }
        public override void MigrateUp(MigrationHelper helper)
        {
            // For example, Properties 7 becomes 6 and 5 becomes 4; every device row is updated.
            helper.ExecuteNonQuery("UPDATE device SET Properties = Properties & 6"); //6 = 4 + 2
        }

        public override void MigrateDown(MigrationHelper helper)
        {
            throw new NotImplementedException();
        }
    }
}
